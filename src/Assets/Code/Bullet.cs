/*
 * Flies a pooled shell from its gun's muzzle to a point, then has Shot deal damage there, puts the
 * shell back on that gun's free list and hides it. MoveBullet must come first. The parent pool
 * picks the gun: TransBullet2 means Uzi, TransBullet3 means M16, and any other means ShotGun.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 40;
    private Vector3 target;
    private bool ismove;

    public void MoveBullet(Vector3 po)
    {
        target = po;
        if (transform.parent == Shot.instance.TransBullet2)
        {
            transform.position = Shot.instance.PoUziEx.position;
        }
        else if (transform.parent == Shot.instance.TransBullet3)
        {
            transform.position = Shot.instance.PoM16Ex.position;
        }
        else
        {
            transform.position = Shot.instance.PoShotGunEx.position;
        }
        ismove = true;
    }

    void Update()
    {
        if (ismove)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            // MoveTowards returns the target exactly once it is within one step, so the exact
            // compare ends the flight. At 40 units a second and 0.02 s frames, a step is 0.8.
            if (transform.position == target)
            {
                ismove = false;
                if (transform.parent == Shot.instance.TransBullet2)
                {
                    Shot.instance.SetDameCanonEx2(target);
                    Shot.instance.Bullet2.Add(gameObject);
                }
                else if (transform.parent == Shot.instance.TransBullet3)
                {
                    Shot.instance.SetDameCanonEx3(target);
                    Shot.instance.Bullet3.Add(gameObject);
                }
                else
                {
                    Shot.instance.SetDameCanonEx(target);
                    Shot.instance.Bullet.Add(gameObject);
                }
                gameObject.SetActive(false);
            }
        }
    }
}
