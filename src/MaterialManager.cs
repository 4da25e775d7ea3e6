/*
 * Builds sprite animations for materials from their ids. CreateMaterial clears the target
 * SpriteAnimation, scales it, then adds and plays the clip returned by createClipById. For an id
 * seen before, that method returns a duplicate of the pooled clip. Otherwise createClip duplicates
 * the master clip for the id's type, shows only the "main" part and the parts for the id's level,
 * and stores the result in clipPool. clipPool is created in Awake, so no clip can be built before
 * Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class MaterialManager : MonoBehaviour
{
    public static MaterialManager instacne;

    public SpriteAnimation materialSprite;              //材料动画组件

    public SpriteAnimationClip[] masterClips;           //材料动画源
    void Awake()
    {
        instacne = this;
        clipPool = new Dictionary<string, SpriteAnimationClip>();
    }

    //用材料实例的方式创建动画
    public void CreateMaterial(SpriteAnimation _anim, Vector3 _scale, MaterialBase _material)
    {
        _anim.Clear();
        _anim.transform.localScale = _scale;
        SpriteAnimationClip clip = createClipById(_material.id);
        _anim.AddClip(clip);
        _anim.clip = clip;
        _anim.Play();
    }

    //通过材料ID的方式
    public void CreateMaterial(SpriteAnimation _anim, Vector3 _scale, string _materialId)
    {
        _anim.Clear();
        _anim.transform.localScale = _scale;
        SpriteAnimationClip clip = createClipById(_materialId);
        _anim.AddClip(clip);
        _anim.clip = clip;
        _anim.Play();
    }

    //通过ID从材料池中获取克隆对象
    public SpriteAnimationClip createClipById(string _id)
    {
        if (clipPool.ContainsKey(_id))
        {
            return SpriteAnimationClip.Duplicate(clipPool[_id], true);
        }

        return createClip(_id);
    }

    //创建单个材料动画
    Dictionary<string, SpriteAnimationClip> clipPool;
    private SpriteAnimationClip createClip(string _id)
    {
        if (_id.Length == 4)
        {
            // For example, id "0213" selects masterClips[1] and shows components whose names start
            // with "level_1". The type digits must lie between 1 and masterClips.Length, or the
            // index is out of range.
            int type = int.Parse(_id.Substring(0, 2));          //动画类型ID
            int level = int.Parse(_id.Substring(2, 1));         //动画等级ID
            SpriteAnimationClip animClip;

			animClip = SpriteAnimationClip.Duplicate(masterClips[type - 1], true);

            foreach (SpriteAnimationComponent comp in animClip.subComponents)
            {
                if (comp.name.Equals("main"))
                {
                    comp.visible = true;
                }
                else if (comp.name.StartsWith("level_" + level))
                {
                    comp.visible = true;
                }
                else
                {
                    comp.visible = false;
                }
            }

            animClip.Init(true);
            // Add throws on a duplicate key, but createClipById only reaches this point for ids
            // that are not yet pooled.
            clipPool.Add(_id, animClip);
            return animClip;
        }
        // An id that is not four characters long returns null, and nothing is added to the pool.
        return null;
    }
    
}
