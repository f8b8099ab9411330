/*
 * Switches between two tabs, leaderboard and achievements. The enabled state of each tab bar image
 * records which tab is active. Awake hides the achievements bar, so the leaderboard starts as the
 * active tab when its own bar is enabled in the scene. A switch flips both bars and sets each
 * button's overrideSprite to its active or inactive sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftPanel : MonoBehaviour {

    public Button _leaderBoard;
    public Image _leaderBoardTabBar;
    public Button _achievements;
    public Image _achivementsTabBar;
    public Sprite _achivementsActive;
    public Sprite _achivementsDeactive;
    public Sprite _leaderBoardActive;
    public Sprite _leaderBoardDeactive;
    // Use this for initialization
    void Awake () {

        _achivementsTabBar.enabled = false;
	}

    /// <summary>
    /// Only a click on the inactive tab's button changes anything. Clicking the active tab, any
    /// other button, or clicking while both bars are disabled does nothing. If both bars are
    /// enabled, only the first branch is checked.
    /// </summary>
    public void ClickOnTabBarButton(Button button)
    {
        if (_leaderBoardTabBar.enabled)
        {
            if(button == _achievements)
            {
                _leaderBoardTabBar.enabled = false;
                _leaderBoard.image.overrideSprite = _leaderBoardDeactive;

                _achivementsTabBar.enabled = true;
                _achievements.image.overrideSprite = _achivementsActive;
                Logger.Log("Change on achievments");
            }
        }
        else if (_achivementsTabBar.enabled)
        {
            if (button == _leaderBoard)
            {
                _leaderBoardTabBar.enabled = true;
                _leaderBoard.image.overrideSprite = _leaderBoardActive;

                _achivementsTabBar.enabled = false;
                _achievements.image.overrideSprite = _achivementsDeactive;
                Logger.Log("Change on leaderBoard");
            }
        }
    }


    public void OpenMissons()
    {
    }

}
