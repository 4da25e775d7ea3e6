/*
 * Holds the isBoss flag that EnemyNurse checks before casting its heal target.
 */
using UnityEngine;

public class EnemySpuerBase : MonoBehaviour {
    public bool isBoss;
  
    public EnemySpuerBase()
    {
    }
}
