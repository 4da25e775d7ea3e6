/*
 * Plays enemy effect animations indexed by ENEMY_EFFECT at a given sprite depth. Each animation
 * stops after its clip length or a given duration. A per-effect play counter keeps an older timed
 * stop from cutting short a newer replay.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class EnemyEffect : MonoBehaviour {

    public SpriteAnimation[] animations;
    private EasyMotion2D.SpriteRenderer[] renderers;
    private int[] playIds;

    void Awake()
    {
        // Renderers line up with animations by index; empty animation slots leave a null renderer.
        renderers = new EasyMotion2D.SpriteRenderer[animations.Length];
        playIds = new int[animations.Length];
        for (int i = 0, j = animations.Length; i < j; ++i)
        {
            if (animations[i] != null)
                renderers[i] = animations[i].gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
        }
    }

    public void Play(int _depth, ENEMY_EFFECT _effect)
    {
        if (animations[(int)_effect] != null)
            StartCoroutine(PlayAnim(_depth - 1, _effect,animations[(int)_effect].clip.length));
    }

    public void Play(int _depth, ENEMY_EFFECT _effect,float _duration)
    {
        StartCoroutine(PlayAnim(_depth - 1, _effect, _duration));
    }

    public IEnumerator PlayAnim(int _depth, ENEMY_EFFECT _effect,float _duration)
    {
		if (animations [(int)_effect] != null && renderers [(int)_effect] != null) {
			// For example, a play at t=0 lasting 1s gets id 1, and a replay at 0.5s gets id 2. At
			// t=1 the first coroutine sees 2, not 1, so it leaves the newer play running.
			int id = ++playIds [(int)_effect];
			renderers [(int)_effect].depth = _depth;
			animations [(int)_effect].StopAll ();
			animations [(int)_effect].Play ();
			yield return new WaitForSeconds (_duration);
			if (playIds [(int)_effect] == id)
				animations [(int)_effect].StopAll ();
		}
    }

    public void StopAll()
    {
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i] != null)
                animations[i].StopAll();
        }
    }
}
