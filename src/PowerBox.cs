using UnityEngine;

/// <summary>
/// Pickup that the player's tank takes by touching it: health, or coins, a blueprint card or a
/// diamond, counted for the level's results. All but health vanish after keepTime seconds, longer
/// with the 幸运装置 blueprint.
/// </summary>
public class PowerBox : MonoBehaviour {
    public enum PowerType {
        Health,
        Money,
        BluePrint,
        Diamond,
    }

    public PowerType type;
    public GameObject[] iconList = new GameObject[4];
    public int money = 100;
    public float keepTime = 10;

    bool isOver;

    public static void Create(Vector3 position, PowerType type) {
        GameObject obj = Instantiate(Resources.Load("Prefabs/PowerBox")) as GameObject;
        obj.transform.position = position;
        obj.GetComponent<PowerBox>().type = type;
    }

    void Start() {
        iconList[(int)type].SetActive(true);
        if (type != PowerType.Health) {
            Destroy(gameObject, keepTime + BluePointManager.GetCurrentBoxAddTimeValue());
        }
    }

    void OnTriggerEnter(Collider collider) {
        TankController tc = collider.GetComponentInParent<TankController>();
        if (isOver || !collider.CompareTag("Player") || !tc) {
            return;
        }
        isOver = true;
        if (type == PowerType.Health) {
            tc.AddHealth(tc.cannonSet.addEXHealthValue);
        }
        if (type == PowerType.Money) {
            PlayerManager.AddMoney(money);
            PlayerManager.levelMoney += money;
            PlayerManager.boxMoney++;
        }
        if (type == PowerType.BluePrint) {
            BluePointManager.AddBluePrintCount((BluePointManager.BlueType)BoxManager.GetBluePrintID(), 1);
            PlayerManager.levelBluePrint++;
        }
        if (type == PowerType.Diamond) {
            PlayerManager.Diamond++;
            PlayerManager.levelDiamond++;
        }
        if (SoundManager.CanPlay()) {
            SoundManager.Play(SoundManager.Instance.Get);
        }
        Destroy(gameObject);
    }
}
