/*
 * Tracks player health out of 100 and mirrors it on a fill bar. A blood overlay stays up for two
 * seconds after a hit, and GamePlayController is told once health falls below 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerDamage : MonoBehaviour
{

    public GamePlayController GC;
    public float PlayerHealth = 100;
    public Image HealthBar;
    public Image bloodEffect;

    void Start ()
    {
        GC = FindObjectOfType<GamePlayController>();
        HealthBar.fillAmount = PlayerHealth / 100F;
    }

    bool getAttack;

    public void Damage(float dmg)
    {
        PlayerHealth -= dmg;
        // A hit during the two-second window does not restart it: hits at 0 s and 1.5 s still
        // clear the overlay at 2 s.
        if (!getAttack)
        {
            getAttack = true;
            StartCoroutine(attackDelay());
        }
        HealthBar.fillAmount = PlayerHealth / 100F;
        // PlayerDead runs on every hit that leaves health below 1, not only the first.
        if (PlayerHealth < 1)
        {
            HealthBar.fillAmount = 0;
            GC.PlayerDead();

        }
    }

    IEnumerator attackDelay()
    {
        yield return new WaitForSeconds(2);
        getAttack = false;
    }

   private void Update()
    {
        if (getAttack)
        {
            // ignoreTimeScale true keeps the fade running while time is paused.
            bloodEffect.CrossFadeAlpha(1, 0.2f, true);
        }
        else
        {
            bloodEffect.CrossFadeAlpha(0, 0.2f, true);
        }
    }
}
