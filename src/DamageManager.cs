using UnityEngine;

/// <summary>
/// Hit points of an object; at zero it is destroyed, and for the player the game-over dialog opens.
/// </summary>
public class DamageManager : MonoBehaviour {

    public int HP = 1000;

    // Destroy only happens at the end of the frame, so later hits in the same frame are ignored.
    private bool dead;

    public void ApplyDamage(int damage, GameObject killer)
    {
        if (dead)
            return;
        HP -= damage;
        if (HP > 0)
            return;

        dead = true;
        if (tag == "Player")
        {
            Pause pause = FindObjectOfType<Pause>();
            if (pause != null)
                pause.GameOver();
        }
        Destroy(gameObject);
    }
}
