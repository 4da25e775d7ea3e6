/*
 * Maps a WEAPON_COLOR to one of three shared static display colours.
 */
using UnityEngine;

public class MyColor
{
    public static Color RED = new Color(0.99215686f, 0.20392157f, 0.20392157f);
    public static Color BLUE = new Color(0.0f, 0.7529412f, 1f);
    public static Color GREEN = new Color(0.011764706f, 0.8f, 0.2901961f);

    public static Color GetColor(WEAPON_COLOR _color)
    {
        switch (_color)
        {
            case WEAPON_COLOR.RED:
                return RED;
            case WEAPON_COLOR.BLUE:
                return BLUE;
            case WEAPON_COLOR.GREEN:
                return GREEN;
            // Any value other than the three named colours yields opaque white.
            default:
                return new Color(1f, 1f, 1f);
        }
    }
}
