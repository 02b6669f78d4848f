// Stand-in for UFPS's player damage handler: Damage kills at 0 health, OpenRecive revives, CleaerWeapone drops picked-up weapons.
using UnityEngine;

public class vp_PlayerDamageHandler : MonoBehaviour
{
    public float MaxHealth = 100f;
    public float CurrentHealth;

    private void Awake()
    {
        CurrentHealth = MaxHealth;
    }

    // Sent by the enemies' hits.
    public void Damage(float damage)
    {
        CurrentHealth -= damage;
        if (CurrentHealth <= 0f)
        {
            CurrentHealth = 0f;
            GetComponent<vp_PlayerEventHandler>().Dead.Active = true;
        }
    }

    // Revive: full health, no longer dead.
    public void OpenRecive()
    {
        CurrentHealth = MaxHealth;
        GetComponent<vp_PlayerEventHandler>().Dead.Active = false;
    }

    // A picked-up weapon is parented under the player; every child but the camera goes.
    public void CleaerWeapone()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<Camera>() == null)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
