/*
 * At start, moves this UI element's anchored position to a fixed point chosen by the current level
 * type; any level type without a check, such as SNOW, leaves it in place.
 */
using UnityEngine;

public class CameraHomeScreen : MonoBehaviour
{

    void Start()
    {
        if (LevelType.CurrentLevelType() == Levels.DAY)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector3(1250, -830, 0);
        }

        if (LevelType.CurrentLevelType() == Levels.EVENING)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector3(250, -300, 0);
        }

        if (LevelType.CurrentLevelType() == Levels.NIGHT)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector3(1090, 0, 0);
        }
    }


}
