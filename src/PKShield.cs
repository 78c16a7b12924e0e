using UnityEngine;

/// <summary>
/// Shield around a tank: it stops the next shells of other tanks, one a charge, and hides when
/// the charges run out. ShowThree is the start shield of a (re)spawn.
/// </summary>
public class PKShield : MonoBehaviour
{
    [HideInInspector]
    public int count;

    public void Show(int add = 1)
    {
        count += add;
        gameObject.SetActive(count > 0);
    }

    public void ShowThree()
    {
        Show(Mathf.Max(3 - count, 0));
    }

    /// <summary>
    /// Uses a charge; false when there is none.
    /// </summary>
    public bool Block()
    {
        if (count <= 0)
        {
            return false;
        }
        count--;
        gameObject.SetActive(count > 0);
        return true;
    }

    void OnTriggerEnter(Collider collider)
    {
        BaseBullet bullet = collider.GetComponent<BaseBullet>();
        if (bullet && !bullet.isOver && bullet.shootParent != transform.root && Block())
        {
            bullet.ToExplode();
        }
    }
}
