/*
 * hp starts at 0, so unless SetHP runs first, any hit kills. isDead makes later hits do nothing,
 * so a kill is counted only once. GameManager.Instance must already be set when the killing hit
 * lands.
 */
using UnityEngine;

/// <summary>
/// 敌人血量：受伤（Damage）或爆头（HeadShot）扣血，归零时计入击杀、发送 EnemyDeath 并销毁
/// </summary>
public class Health : MonoBehaviour
{
    private float hp;
    private bool isDead;

    public void SetHP(float value)
    {
        hp = value;
    }

    public void Damage(float damage)
    {
        Hit(damage, false);
    }

    public void HeadShot(float damage)
    {
        Hit(damage, true);
    }

    void Hit(float damage, bool isHeadShot)
    {
        if (isDead)
        {
            return;
        }
        hp -= damage;
        if (hp > 0)
        {
            return;
        }
        isDead = true;
        GameManager.Instance.killEnemyNum++;
        if (isHeadShot)
        {
            GameManager.Instance.headShotNum++;
        }
        vp_GlobalEvent<Transform>.Send("EnemyDeath", transform);
        Destroy(gameObject);
    }
}
