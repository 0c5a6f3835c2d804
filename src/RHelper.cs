/*
 * Maps a star rating to a sprite name in half-star steps.
 */
using UnityEngine;

public class RHelper {

    public static string GetStarsSpriteName(float Stars)
    {
        // For example, 2.7 fails each earlier test and lands in the 2.5 to 3.0 band, giving
        // stars_25.
        if (Stars < 1.0f)
        {
            return "stars_00";
        }
        else if (Stars >= 1.0f && Stars < 1.5f)
        {
            return "stars_10";
        }
        else if (Stars >= 1.5f && Stars < 2.0f)
        {
            return "stars_15";
        }
        else if (Stars >= 2.0f && Stars < 2.5f)
        {
            return "stars_20";
        }
        else if (Stars >= 2.5f && Stars < 3.0f)
        {
            return "stars_25";
        }
        else if (Stars >= 3.0f && Stars < 3.5f)
        {
            return "stars_30";
        }
        else if (Stars >= 3.5f && Stars < 4.0f)
        {
            return "stars_35";
        }
        else if (Stars >= 4.0f && Stars < 4.5f)
        {
            return "stars_40";
        }
        else if (Stars >= 4.5f && Stars < 4.75f)
        {
            // This band is narrower than the others, so a rating of 4.75 or more already shows
            // five stars.
            return "stars_45";
        }
        else if (Stars >= 4.75f)
        {
            return "stars_50";
        }
        // Reached only for NaN, since every comparison with NaN is false.
        return "stars_00";
    }

}
