/*
 * Unity component whose Request method opens the URL held in GameConsts.GAME_REVIEW_URL.
 */
using UnityEngine;

public class ReviewManager : MonoBehaviour
{
    public void Request()
    {
        Application.OpenURL(GameConsts.GAME_REVIEW_URL);
    }
}
