/*
 * Moves the paddle's x to the pointer each frame unless NGUIManager.isShow is set, bounces the
 * ball by which side of the paddle it meets, and on a trigger contact runs the BrickItem's Action.
 * The timed effects share ForTime, which applies an effect, waits the given seconds as a coroutine
 * and then reverts it, so overlapping calls of one effect each revert at their own end.
 */
using System;
using System.Collections;
using UnityEngine;
using Rooster;

/// <summary>
/// Follows the pointer, sends the ball left or right by the side it hits, and applies the items it
/// catches.
/// </summary>
public class Paddle : SingletonGame<Paddle>
{
    public Transform pos;
    public GameObject shield;
    // The normal width, in SetWidth's unit.
    public float width = 150f;
    public float fireRate = 0.25f;

    public int coins { get; private set; }
    public int lives { get; private set; }

    void Update()
    {
        if (NGUIManager.isShow)
            return;
        var pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pointer.x, transform.position.y, transform.position.z);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            var ball = collision.gameObject.GetComponent<Ball>();
            // Equal x counts as the right side: the ball goes MoveRight unless its x is strictly
            // less than the paddle's.
            if (collision.transform.position.x < transform.position.x)
                ball.MoveLeft();
            else
                ball.MoveRight();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        var item = col.GetComponent<BrickItem>();
        if (item != null)
            item.Action();
    }

    public void AddCoin()
    {
        coins++;
    }

    public void AddLife()
    {
        lives++;
    }

    public void SetWidth(float newWidth, float time)
    {
        // The scale x is newWidth divided by width, e.g. 225 over 150 gives 1.5; at the end it
        // goes back to 1, and y and z are always set to 1.
        StartCoroutine(ForTime(time, on => transform.localScale = new Vector3(on ? newWidth / width : 1, 1, 1)));
    }

    // The Rocket: balls pass through the bricks, with a trail.
    public void SetBullet(float time)
    {
        StartCoroutine(ForTime(time, on =>
        {
            foreach (var brick in FindObjectsOfType<Brick>())
                brick.IsTrigger(on);
            foreach (var ball in FindObjectsOfType<Ball>())
            {
                if (on)
                    ball.EnableTrail();
                else
                    ball.DisableTrail();
            }
        }));
    }

    public void BulletFire(float time)
    {
        StartCoroutine(Fire(time));
    }

    IEnumerator Fire(float time)
    {
        // Fires one bullet at once and one every fireRate seconds while t is below time: time 1
        // with 0.25 gives four shots, at 0, 0.25, 0.5 and 0.75.
        for (float t = 0; t < time; t += fireRate)
        {
            PoolUtils.Spawn<Bullet>("Bullet", transform.position, Quaternion.identity);
            yield return new WaitForSeconds(fireRate);
        }
    }

    public void X3Ball()
    {
        foreach (var ball in FindObjectsOfType<Ball>())
        {
            // The list is taken before cloning, so the clones are not copied again: one ball gives
            // three, two give six.
            Instantiate(ball).MoveBall();
            Instantiate(ball).MoveBall();
        }
    }

    public void ShowProtected(float time)
    {
        StartCoroutine(ForTime(time, shield.SetActive));
    }

    // Turns the effect on for time s, then off.
    IEnumerator ForTime(float time, Action<bool> effect)
    {
        effect(true);
        yield return new WaitForSeconds(time);
        effect(false);
    }
}
