using UnityEngine;

/// <summary>
/// Name and life bar kept over an opponent tank (Prefabs/UI/PKHealthBar). The tank hides it while
/// dead; it goes when the tank is destroyed.
/// </summary>
public class PKHealthBar : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite bar;

    PKTankAI tank;

    public static PKHealthBar Create(PKTankAI tank)
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/PKHealthBar")) as GameObject;
        PKHealthBar healthBar = obj.GetComponent<PKHealthBar>();
        healthBar.tank = tank;
        return healthBar;
    }

    void Update()
    {
        if (!tank)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = HealthBar.WorldToUI(tank.transform.position + new Vector3(0, 2, 0));
        bar.fillAmount = tank.health / tank.maxHealth;
    }
}
