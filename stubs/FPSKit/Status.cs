// Stand-in for the FPS kit's Status: hit points; the object is destroyed when they run out.
using UnityEngine;

public class Status : MonoBehaviour
{
    public int Hp = 100;

    public void ApplyDamage(int damage, Vector3 velosity)
    {
        if (Hp <= 0) return;
        Hp -= damage;
        if (Hp <= 0)
        {
            Hp = 0;
            Destroy(gameObject);
        }
    }
}
