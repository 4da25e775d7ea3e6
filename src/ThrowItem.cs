/*
 * Moves an object along a projectile arc. Create derives the launch speed so the horizontal travel
 * equals a given distance in a given time. StartThrow starts a coroutine that places the object
 * from its origin each frame and calls the overridable CheckThrow to decide when to stop.
 */
using UnityEngine;
using System.Collections;

public class ThrowItem : MonoBehaviour {

    private float g;
    private float v0;
    private float angle;
    private float t;
    private float totalTime;
    public bool isThrow;
    private Vector2 oriPosition;

    void Awake()
    {
        isThrow = false;
        oriPosition = (Vector2)gameObject.transform.position;
    }

    public void Create(float _time,float _angle,float _distance)
    {
        angle = _angle;
        totalTime = _time;
        // The speed comes from x = v0·cos(angle)·t. For example, time 0.5, angle 0 and distance
        // -600 give v0 = -1200, so the object is 600 left of its origin at 0.5s.
        v0 = _distance / (_time * Mathf.Cos(_angle));
    }

    public void SetOriPosition(Vector2 _position)
    {
        oriPosition = _position;
    }

    public void SetGravity(float _gravity)
    {
        g = _gravity;
    }

    public virtual void Throw(EnemyBase _enemy,int row,float attackDis)
    {

    }

    public void StartThrow()
    {
        isThrow = true;
        t = 0;
        // The object must be active before StartCoroutine, because coroutines cannot start on an
        // inactive GameObject.
        gameObject.SetActive(true);
        StartCoroutine(ThrowLogic());
    }

    public virtual void CheckThrow()
    {
        // By default the arc stops one second after its planned time, and the object stays active.
        if (t >= totalTime + 1f)
        {
            isThrow = false;
        }
    }

    public IEnumerator ThrowLogic()
    {
        while (isThrow)
        {
            t += Time.deltaTime;
            float x = oriPosition.x + v0 * Mathf.Cos(angle) * t;
            float y = oriPosition.y + v0 * Mathf.Sin(angle) * t - g * t * t * 0.5f;
            gameObject.transform.position = new Vector2(x, y);
            CheckThrow();
            yield return null;
        }
        t = 0;
    }
}
