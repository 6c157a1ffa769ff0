/*
 * Drives a floating pickup that bobs near the water surface, shows an on-screen marker or collect
 * button, and hands out cash and supplies once reached. Update pulls it toward the ship while the
 * magnet tech in NodeSystem is on, and every 201 frames refreshes Distance to destroy, hide or
 * show the item; OnGUI reads that same Distance to choose the marker. Collection runs through
 * GiveGoodies, reached by collision with the ship or a boat or by the magnet bringing the item
 * within 10 units, and it clears NodeSystem.ItemToCollect before destroying the object.
 */
using System;

[Serializable]
public class DropedItem : UnityEngine.MonoBehaviour
{
    public int type;

    public int amount;

    public UnityEngine.AudioClip SoundGot;

    public int timer;

    public UnityEngine.GameObject MainShip;

    public UnityEngine.Texture GUIIndicator;

    public UnityEngine.Texture GUICollect;

    public UnityEngine.Texture GUICollectSelected;

    public float Distance;

    public UnityEngine.GUISkin GUIcustomSkin;

    public virtual void Start()
    {
        // Each new item switches the shared magnet flag off, so a pull in progress stops whenever
        // another item starts.
        if (NodeSystem.Tech_DropItemMagnet) {
            NodeSystem.Tech_DropItemMagnet = false;
        }

    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.GUIcustomSkin;
        // Icons are 5% of screen width, so 96 pixels square at 1920 pixels wide. They are centred
        // on the item, with y flipped because GUI space counts from the top.
        float actualSize = UnityEngine.Screen.width * 0.05f;
        UnityEngine.Vector3 screenSpace = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);
        // A z of zero or less means the item is behind the camera, so nothing is drawn.
        if (screenSpace.z <= 0) {
            return;
        }

        if (NodeSystem.TraderWindowIsOn) {
            return;
        }

        // A submerged item, a far item (400 or more) or a submerged ship (y at or below -0.8) gets
        // only a passive indicator, hidden entirely from 500 on. Otherwise a clickable collect
        // button appears.
        if (transform.position.y <= -1 || Distance >= 400 || MainShip.transform.position.y <= -0.8f) {
            if (Distance >= 500f) {
                return;
            }

            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenSpace.x - actualSize / 2, UnityEngine.Screen.height - screenSpace.y - actualSize / 2, actualSize, actualSize), this.GUIIndicator);
        }
        else {
            // The selected item shows a highlighted icon that cannot be clicked. Clicking another
            // item's button makes it the target and sends out the collector boat.
            if (NodeSystem.ItemToCollect == this.gameObject) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenSpace.x - actualSize / 2, UnityEngine.Screen.height - screenSpace.y - actualSize / 2, actualSize, actualSize), this.GUICollectSelected);
            }
            else if (UnityEngine.GUI.Button(new UnityEngine.Rect(screenSpace.x - actualSize / 2, UnityEngine.Screen.height - screenSpace.y - actualSize / 2, actualSize, actualSize), this.GUICollect)) {
                NodeSystem.ItemToCollect = this.gameObject;
                NodeSystem.ColleactorBoatEnabled = true;
            }

        }

    }

    public virtual void Update()
    {
        // Turns the collider back on once the magnet is off, since the magnet branch disables it.
        if (!collider.enabled && !NodeSystem.Tech_DropItemMagnet) {
            collider.enabled = true;
        }

        // Magnet pull: while Distance is below 600, the item flies forward at 30 units per second
        // and turns toward the ship. Within 10 units it collects itself.
        if (NodeSystem.Tech_DropItemMagnet && Distance < 600f) {
            collider.enabled = false;
            Distance = UnityEngine.Vector3.Distance(this.MainShip.transform.position, transform.position);
            transform.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 30, UnityEngine.Space.Self);
            UnityEngine.Quaternion targetRotation = UnityEngine.Quaternion.LookRotation(this.MainShip.transform.position - transform.position);
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, targetRotation, UnityEngine.Time.deltaTime * 4);
            if (Distance < 10) {
                GiveGoodies();
            }

        }

        // timer counts frames while active. On every 201st frame Distance is refreshed, items over
        // 800 away are destroyed, and items at 500 or more are deactivated.
        if (this.active) {
            timer = timer + 1;
        }

        if (timer > 200) {
            this.Distance = UnityEngine.Vector3.Distance(this.MainShip.transform.position, transform.position);
            this.timer = 0;
            if (Distance > 800) {
                UnityEngine.Object.Destroy(this.gameObject);
            }

            if (Distance < 500) {
                this.gameObject.SetActive(true);
            }
            else {
                this.gameObject.SetActive(false);
            }

        }

        // Keeps the item in a band near the surface: below 0 it rises 0.05 per frame, and above
        // 0.3 it sinks 0.09 per frame.
        if (transform.position.y < 0) {
            UnityEngine.Vector3 position = transform.position;
            position.y = transform.position.y + 0.05f;
            transform.position = position;
        }

        if (transform.position.y > 0.3f) {
            UnityEngine.Vector3 position = transform.position;
            position.y = transform.position.y - 0.09f;
            transform.position = position;
        }

    }

    public virtual void OnCollisionEnter(UnityEngine.Collision @object)
    {
        if (@object.gameObject.tag == "MainShip" || @object.gameObject.tag == "boat") {
            GiveGoodies();
        }

    }

    public virtual void GiveGoodies()
    {
        // Integer Random.Range excludes its upper bound. With zone 2 and difficulty 3, the sum
        // lies between 50+20+30=100 and 149+1599+897=2645.
        int moneyValue = UnityEngine.Random.Range(50, 150) + UnityEngine.Random.Range(NodeSystem.ActualZone * 10, NodeSystem.ActualZone * 800) + NodeSystem.game_difficulty * UnityEngine.Random.Range(10, 300);
        NodeSystem.ItemGetString = "+ " + moneyValue + " $";
        NodeSystem.Cash += moneyValue;
        NodeSystem.TotalMoneyEarned += moneyValue;
        ShipController.moneyEarned = true;
        NodeSystem.DropItemCollectedInSession++;
        UnityEngine.PlayerPrefs.SetInt("drop_item_colleted", UnityEngine.PlayerPrefs.GetInt("drop_item_colleted") + 1);
        // Difficulty 5 or lower also adds 0 or 1 torpedo, diesel scaled by zone, and 0 to zone-1
        // anti-torpedoes.
        if (NodeSystem.game_difficulty <= 5) {
            ShipController.TorpedoAmount += UnityEngine.Random.Range(0, 2);
            ShipController.DieselStatus += UnityEngine.Random.Range(50, (NodeSystem.ActualZone * 50));
            ShipController.AntiTorpedoAmount += UnityEngine.Random.Range(0, NodeSystem.ActualZone);
        }

        // Clearing the target before destroying keeps NodeSystem from pointing at a destroyed
        // object.
        NodeSystem.ItemToCollect = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
