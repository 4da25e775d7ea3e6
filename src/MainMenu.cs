/*
 * Empty MonoBehaviour: its constructor, Start, InitPrefs and Update have no statements.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public MainMenu()
    {

    }

    void Start()
    {

    }

    void InitPrefs()
    {

    }

    void Update()
    {

    }
}
