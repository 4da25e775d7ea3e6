/*
 * Pools thrown items by THROW_TYPE through a scene-wide singleton. Create reuses the first
 * inactive pooled item of the type. If none is free, it creates a new one, pools it inactive and
 * calls Create again so the new item is thrown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThrowManager : MonoBehaviour {

    public static ThrowManager instance;
    public GameObject[] itemSprite;

    private Dictionary<THROW_TYPE, List<ThrowItem>> throwPool;

    void Awake()
    {
        instance = this;
        throwPool = new Dictionary<THROW_TYPE, List<ThrowItem>>();
    }

    public void Create(EnemyBase _enemy, THROW_TYPE _type,Vector3 _position,Vector3 _scale,int _row,float _dis)
    {
        List<ThrowItem> _itemPool = new List<ThrowItem>();
        if (throwPool.TryGetValue(_type, out _itemPool))
        {
            int _index = -1;
            // Items that Bone deactivates on impact show up here as free to reuse.
            for(int i = 0; i < _itemPool.Count;i++){
                if (!_itemPool[i].gameObject.activeSelf)
                {
                    _index = i;
                    break;
                }
            }
            if (_index == -1)
            {
                CreateItem(_enemy, _type, _position,_scale,_row,_dis);
            }
            else
            {
                // Both the transform and the arc origin are reset, since the arc is computed from
                // the origin and not from the current position.
                _itemPool[_index].gameObject.transform.position = _position;
                _itemPool[_index].SetOriPosition(_position);
                _itemPool[_index].Throw(_enemy, _row, _dis);
            }
        }
        else
        {
            CreateItem(_enemy, _type, _position, _scale, _row, _dis);
        }
    }

    private void CreateItem(EnemyBase _enemy, THROW_TYPE _type,Vector3 _position,Vector3 _scale,int _row,float _dis)
    {
        // THROW_TYPE values map to prefab slots offset by one, so type 1 uses itemSprite[0].
        GameObject _obj = (GameObject)Instantiate(itemSprite[(int)_type - 1], _position, Quaternion.identity);
        _obj.transform.localScale = _scale;
        ThrowItem _item = _obj.GetComponent<ThrowItem>();
        if (_item != null)
        {
            // Deactivating the new item lets the recursive Create below find it as free. Only the
            // first spawn of an item applies _scale.
            _item.gameObject.SetActive(false);
            if (throwPool.ContainsKey(_type))
            {
                throwPool[_type].Add(_item);
            }
            else
            {
                List<ThrowItem> _listItem = new List<ThrowItem>();
                _listItem.Add(_item);
                throwPool.Add(_type,_listItem);
            }
            // This second Create finds the item just pooled, so the recursion stops after one
            // level.
            Create(_enemy,_type,_position, _scale, _row, _dis);
        }
        else
        {
            // Without a ThrowItem component, the instance stays in the scene without being pooled
            // or thrown.
            Debug.Log("error");
        }
    }
}
