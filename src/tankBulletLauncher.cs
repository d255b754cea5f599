/*
 * Enemy tank firing logic: each frame, unless enemyTankCollision reports the tank dead and while
 * no cooldown runs, it casts a ray along its facing and fires at an object tagged PLAYER. getRot
 * uses calcPos to aim where the player will be, and fireDelay sets the wait between shots.
 */
using UnityEngine;

public class tankBulletLauncher : MonoBehaviour
{
    public GameObject bulletPrefab;
    public GameObject player;
    public float rayLength;
    public float bulletSpeed;
    private float coolDownTimer;
    private float fireDelay = 3.5f;

    // Use this for initialization
    void Start()
    {
        float lineLength = rayLength + 0.1f;
        gameObject.GetComponent<LineRenderer>().SetPosition(0, new Vector3(0f, 0.24f, 0.1f));
        gameObject.GetComponent<LineRenderer>().SetPosition(1, new Vector3(lineLength, 0.24f, 0.1f));
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<enemyTankCollision>().isDead == true)
        {
            return;
        }

        Vector3 origin = transform.position + transform.up * 0.24f;
        int layerMask = LayerMask.NameToLayer("PlayerStuff");

        if (coolDownTimer <= 0)
        {
            // A negative x scale flips the ray to the tank's left, and only the PlayerStuff layer
            // is tested.
            RaycastHit2D hit = Physics2D.Raycast(origin, transform.right * transform.localScale.x, rayLength, 1 << layerMask);
            if ((hit != null) && (hit.collider != null) && (hit.collider.tag == "PLAYER"))
            {
                GetComponent<AudioSource>().Play();
                GameObject tempBullet;
                tempBullet = Instantiate(bulletPrefab, origin, getRot());
                tempBullet.GetComponent<Rigidbody2D>().velocity = getRot() * new Vector2(bulletSpeed, 0);
                Destroy(tempBullet, 5);
                coolDownTimer = fireDelay;
            }
        }

        // This runs every frame, so the timer keeps going below zero between sightings.
        coolDownTimer -= Time.deltaTime;

    }

    /// <summary>
    /// Solves |d + v·t| = speed·t for the positive root t; for example, d=(10,0), v=(0,3) and speed
    /// 5 give t=80/32=2.5. The speed must be above |v|, or the divisor is zero or negative.
    /// </summary>
    float calcPos(Vector2 d, Vector2 v, float speed)
    {
        float a = (d.x * v.x + d.y * v.y) * (d.x * v.x + d.y * v.y) + d.sqrMagnitude * (speed * speed - v.sqrMagnitude);
        a = Mathf.Sqrt(a);
        a = a * 2;
        float t = (2 * (d.x * v.x + d.y * v.y) + a) / (2 * (speed * speed - v.sqrMagnitude));
        return t;
    }

    Quaternion getRot()
    {
        Vector2 velocityPlayer = player.GetComponent<Rigidbody2D>().velocity;
        Vector3 tempPos = player.transform.position - transform.position;
        Vector2 d = new Vector2(tempPos.x, tempPos.y);
        Vector3 tempVel = new Vector3(velocityPlayer.x, velocityPlayer.y, 0);

        float t = calcPos(d, velocityPlayer, bulletSpeed);

        // Aims at the player's position t seconds ahead, so the bullet and the player arrive
        // together.
        Vector3 aimDir = tempPos + t * tempVel;
        aimDir.Normalize();

        float angle = Mathf.Rad2Deg * Mathf.Atan2(aimDir.y, aimDir.x);
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        return targetRotation;
    }


}
