/*
 * Shows one comic picture, with an optional voice sound, sound effect, camera zoom and reward, and
 * reports when it is done. Start plays the sounds through the visual manager held by the comics
 * component on the root object and sets up the zoom path. Update adds up time, zooms while within
 * zoomDuration, then waits out delay and, if required, the end of the sound. After that it may run
 * a reward, then sets pictureShowingFinished, which comics_page polls.
 */
using UnityEngine;

public class comics_picture : MonoBehaviour
{
    #region Поля

    [SerializeField]
    private float delay = 2;

    [SerializeField]
    private string soundID;

    /// <summary>
    /// When true and soundID is set, the picture also waits for that sound to stop after delay has
    /// passed.
    /// </summary>
    [SerializeField]
    private bool pictureCanNotBeChangedWhileSoundIsPlaying;

    private bool pictureShowingFinished;

    private bool delayFinished;

    [SerializeField]
    private comics_picture_zoom_settings zoomSettings;    

    public reward_enum nameOfGameThatWasWonForReward;

    /// <summary>
    /// Camera position in world units at the end of the zoom.
    /// </summary>
    private Vector2 targetCameraPosition;

    private Vector2 originCameraPosition;

    private float elapsedTime;

    /// <summary>
    /// Set while a reward runs; Update does nothing until OnPlayerHasBeenRewarded clears it.
    /// </summary>
    private bool playerIsRewardingNow;

	[SerializeField]
	private string soundEffectID;
    #endregion Поля

    #region Методы интерфейса

    public bool IsPictureShowingFinished()
    {
        return pictureShowingFinished;
    }

    #endregion Методы интерфейса

    #region Библиотечные методы Unity

    void Start ()
    {
        if (soundID != string.Empty)
        {
            this.GetVisualManagerFromComicsScriptInRootGameObject().play(soundID);
        }

		if(soundEffectID!=string.Empty){
			this.GetVisualManagerFromComicsScriptInRootGameObject().playSoundEffect(soundEffectID,0.25f);
		}
        if (zoomSettings != null)
        {
            this.zoomSettings.ValidateZoomSettings(this.renderer);
            originCameraPosition = Camera.main.transform.position;
            // The zoom point counts x to the right and y downward from the picture's top-left
            // corner, hence the negated y, and is scaled by the current camera size over the
            // full-HD size; e.g. with equal sizes, point (2,1) lands 2 right of and 1 below that
            // corner.
            targetCameraPosition = GameObjectService.CalculatePointOfGameObject(gameObject, Sides.TopLeft) +
                                   new Vector2(zoomSettings.pointOnPictureForZoom.x, -zoomSettings.pointOnPictureForZoom.y) 
                                   * Camera.main.orthographicSize / camera_utils.calculateCameraOrthographicSizeByWidthForFullHD();
        }
    }

    void Update()
    {
        if (pictureShowingFinished || playerIsRewardingNow)
        {
            return;
        }
        this.elapsedTime += Time.deltaTime;
        // The zoom runs alongside the delay and stops once elapsedTime passes zoomDuration.
        if (zoomSettings != null && elapsedTime < this.zoomSettings.zoomDuration)
        {
            this.ZoomPicture();
        }
        if (delayFinished == false)
        {                        
            if (this.elapsedTime >= delay)
            {
                delayFinished = true;
            }
            else
            {
                return;
            }
        }
        // Waiting for the sound only applies when a sound was set.
        bool soundShouldNotBeInterrupted = pictureCanNotBeChangedWhileSoundIsPlaying==true && soundID!=string.Empty;
        if(soundShouldNotBeInterrupted && this.GetVisualManagerFromComicsScriptInRootGameObject().isPlaying(this.soundID))
        {
            return;
        }        
        // A reward is tried after delay and sound. If the reward system is missing, a warning is
        // logged and the picture finishes; if Reward returns false, the handler is removed,
        // rewards are disabled again and the picture finishes at once.
        if (nameOfGameThatWasWonForReward != reward_enum.none)
        {            
            rewards_system rewardsSystem = rewards_system.GetInstance();
            if (rewardsSystem == null)
            {
                Debug.LogWarning("rewarding " + nameOfGameThatWasWonForReward + ": null reward system");
            }
            else
            {
                rewards_system.Enable();
                // The handler is attached before Reward, so a callback raised during that call
                // still reaches this picture.
                rewardsSystem.PlayerHasBeenRewarded += this.OnPlayerHasBeenRewarded;
                if (!rewardsSystem.Reward(nameOfGameThatWasWonForReward))
                {
                    rewardsSystem.PlayerHasBeenRewarded -= this.OnPlayerHasBeenRewarded;
                    rewards_system.Disable();
                }
                else
                {
                    playerIsRewardingNow = true;
                    return;
                }
            }
        }
        pictureShowingFinished = true;
    }

    #endregion Библиотечные методы Unity

    #region Вспомогательные методы

    private void ZoomPicture()
    {
        // The camera shrinks by the increment per second, so over the zoom it loses about
        // increment times zoomDuration; the position moves from origin to target in proportion to
        // elapsed time over duration.
        Camera.main.orthographicSize -= zoomSettings.incrementOfCameraSizeForZoom * Time.deltaTime;
        Vector2 currentCameraPosition = Vector2.Lerp(originCameraPosition, targetCameraPosition, elapsedTime / zoomSettings.zoomDuration);
        Camera.main.transform.position = new Vector3(currentCameraPosition.x, currentCameraPosition.y, Camera.main.transform.position.z);
    }

    /// <summary>
    /// Undoes the subscription and the enabling done in Update, then marks the picture finished.
    /// </summary>
    private void OnPlayerHasBeenRewarded()
    {
        var rewardsSystem = rewards_system.GetInstance();
        if (rewardsSystem == null)
        {
            throw new UnityException("Отсутствует ссылка на скрипт системы наград!");
        }
        rewardsSystem.PlayerHasBeenRewarded -= this.OnPlayerHasBeenRewarded;
        rewards_system.Disable();
        playerIsRewardingNow = false;
        pictureShowingFinished = true;
    }

    /// <summary>
    /// Pictures sit below a comics root object, and the visual manager comes from it; if either is
    /// missing, this throws.
    /// </summary>
    private visual_manager GetVisualManagerFromComicsScriptInRootGameObject()
    {
        GameObject comicsGameObject = GameObjectService.FindRootGameObject(this.gameObject);
        comics comicsComponent = comicsGameObject.GetComponent<comics>();
        if (comicsComponent == null || comicsComponent.visualManager == null)
        {
            throw new UnityException("У корневого игрового объекта отсутствует скрипт comics или ссылка на скрипт visual_manager!");
        }
        return comicsComponent.visualManager;

    }

    #endregion Вспомогательные методы
}
