/*
 * An empty MonoBehaviour with only an empty constructor.
 */
using UnityEngine;

public class CommanderShield : MonoBehaviour
{
    public CommanderShield()
    {
    }
}
