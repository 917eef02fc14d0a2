/*
 * Keeps the ball riding on the paddle at a fixed offset until the player releases the left mouse
 * button or MoveBall is called. Either launch sets the Rigidbody2D velocity directly and sets
 * hasStarted. Once started, collisions and trigger hits react by tag: breakable objects pulse in
 * scale, and electric balls, keys and bombs have their break methods called. OnEnable clears
 * hasStarted, so a re-enabled ball starts attached again. At most one randomly chosen trail object
 * is shown at a time.
 */
using UnityEngine;
using DG.Tweening.Plugins.Options;
using DG.Tweening;
using System.Linq;
using Rooster;

public class Ball : MonoBehaviour
{
    private Paddle paddle;
    /// <summary>
    /// Horizontal and vertical speeds shared by every launch and by MoveLeft and MoveRight; the
    /// vertical part is always +speedY, so the ball always leaves upward.
    /// </summary>
    public float speedX = 3f, speedY = 5f;
    /// <summary>
    /// Gates both halves of the ball's life: while false, Update pins the ball to the paddle and
    /// every collision and trigger handler does nothing.
    /// </summary>
    private bool hasStarted;
    private Vector3 paddleToBallVector;
    private Rigidbody2D rigid;
    private Transform trans;

    public GameObject[] trails;

    void Start()
    {
        trans = transform;
        rigid = GetComponent<Rigidbody2D>();
        paddle = FindObjectOfType<Paddle>();
        // The offset is measured from the ball's scene placement before the next line moves it, so
        // following uses the layout offset and not the pos anchor.
        paddleToBallVector = transform.position - paddle.transform.position;
        trans.position = SingletonGame<Paddle>.Instance.pos.position;
    }

    void OnEnable()
    {
        hasStarted = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (hasStarted)
        {
            if (collision.gameObject.tag == "Breakable")
            {
                // Shrinks the hit object to uniform scale 0.4 over 0.2 s, then tweens it to 0.5
                // over another 0.2 s, so it always ends at 0.5 whatever its starting scale.
                collision.transform.DOScale(0.4f, 0.2f)
                    .OnComplete(() =>
                    {
                        collision.transform.DOScale(0.5f, 0.2f);
                    });
            }
            else if (collision.gameObject.tag == "BallElectric")
            {
                collision.gameObject.GetComponent<BallElectric>().BreakBallElectric();
            }
            else if (collision.gameObject.tag == "Key")
            {
                collision.gameObject.GetComponent<Key>().BreakKey();
            }
            else if (collision.gameObject.tag == "Bomb")
            {
                collision.gameObject.GetComponent<Bomb>().BreakBomb();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Trigger hits get the same pulse as collisions and also play the collide sound; every
        // other tag is ignored on this path.
        if (hasStarted && col.tag == "Breakable")
        {
            SoundManager.Instance.PlaySound("ball_collide");
            col.transform.DOScale(0.4f, 0.2f)
                .OnComplete(() =>
                {
                    col.transform.DOScale(0.5f, 0.2f);
                });
        }
    }

    public void MoveLeft()
    {
        rigid.velocity = new Vector2(-speedX, speedY);
    }

    public void MoveRight()
    {
        rigid.velocity = new Vector2(speedX, speedY);
    }

    void Update()
    {
        // While the NGUI flag is set, the attached ball stops following the paddle and clicks
        // cannot launch it.
        if (NGUIManager.isShow)
            return;
        if (!hasStarted)
        {
            //set x ball to paddle
            transform.position = paddle.transform.position + paddleToBallVector;
            // Launch happens on button release, toward the upper right at (speedX, speedY), which
            // is (3, 5) with the defaults.
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                hasStarted = true;
                rigid.velocity = new Vector2(speedX, speedY);
            }
        }

    }

    public void MoveBall()
    {
        hasStarted = true;
        // Fetches the Rigidbody2D here when Start has not yet cached it.
        if (rigid == null)
            rigid = GetComponent<Rigidbody2D>();
        
        // Jitters the start point by up to 0.3 units on x and y and flattens z to 0.
        transform.position = new Vector3(
            transform.position.x + Random.Range(-0.3f, 0.3f),
            transform.position.y + Random.Range(-0.3f, 0.3f), 0);

        // The int overload of Random.Range excludes its upper bound, so it returns -1 or 0; with
        // the defaults the velocity is (-3, 5) or (0, 5).
        rigid.velocity = new Vector2(Random.Range(-1, 1) * speedX, speedY);
    }

    public void EnableTrail()
    {
        // Returns early if any trail is already active, so this method never turns on a second
        // one.
        if (trails.Count(d => d.activeSelf) > 0)
            return;
        int index = Random.Range(0, trails.Length);
        trails[index].SetActive(true);
    }

    public void DisableTrail()
    {
        foreach (var ob in trails)
        {
            ob.SetActive(false);
        }
    }

}
