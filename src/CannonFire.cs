/*
 * The second tank's cannon: while its tank is not dead and no cooldown runs, it fires a shell
 * toward the player when the player is within range, and fireDelay sets the wait between shots.
 */
using UnityEngine;

public class CannonFire : MonoBehaviour
{
    public GameObject shellPrefab;
    public GameObject player;
    public int range;
    public float shellSpeed;
    private float coolDownTimer;
    private float fireDelay = 4f;

    void Update()
    {
        if (transform.parent.GetComponent<enemyTankCollision>().isDead == true)
        {
            return;
        }

        Vector3 toPlayer = player.transform.position - transform.position;

        if (coolDownTimer <= 0 && toPlayer.magnitude < range)
        {
            GetComponent<AudioSource>().Play();
            GameObject tempShell = Instantiate(shellPrefab, transform.position, Quaternion.identity);
            tempShell.GetComponent<Rigidbody2D>().velocity = toPlayer.normalized * shellSpeed;
            Destroy(tempShell, 5);
            coolDownTimer = fireDelay;
        }

        coolDownTimer -= Time.deltaTime;
    }
}
