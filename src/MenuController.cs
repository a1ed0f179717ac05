using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the in-game menu during a session, shows interstitials and unlocks achievements at once.
/// </summary>
public class MenuController : MonoBehaviour
{
    public static MenuController Instance;

    [SerializeField]
    private GameObject gameMenu;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowMenu()
    {
        gameMenu.SetActive(true);
    }

    public void HideMenu()
    {
        gameMenu.SetActive(false);
    }

    public void ShowInterstitial()
    {
        Advertisement.Show();
    }

    public void AddAchievementInstantly(string id)
    {
        SocialController.Instance.AddAchievement(id);
        SocialController.Instance.UpdateAchievements();
    }
}
