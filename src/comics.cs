/*
 * Runs a comic made of child page objects and shows them one at a time. Start pauses other scripts
 * and animators, hides the in-game menu button if it is active, disables rewards, enables the fade
 * screen and activates the first page; a comic with no children counts as finished at once. Update
 * polls the current page's comics_page and advances when it is done. After the last page, what
 * Start changed is restored and the game is unpaused, except that with showLastPageAfterFinish the
 * last page stays visible and the restoring moves to OnDestroy.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class comics : MonoBehaviour
{
    #region Поля

    public visual_manager visualManager;
    public bool showLastPageAfterFinish;

    /// <summary>
    /// comics_player reads this through IsComicsFinished to know when to destroy the comic.
    /// </summary>
    private bool comicsFinished;

    /// <summary>
    /// Index into this transform's children; each child is one page.
    /// </summary>
    private int currentPageID;

    private List<GameObject> gameObjectsWhichHaveBeenDisabledDuringComics =  new List<GameObject>();
    #endregion

    #region Методы интерфейса

    public bool IsComicsFinished()
    {
        return comicsFinished;
    }

    #endregion Методы интерфейса

    #region Библиотечные методы Unity

    void Start ()
    {
        if (transform.childCount > 0)
        {
            // This script and the visual manager keep running while everything else pauses, so
            // pages can advance and sounds can play.
            GameService.PauseScripts(new List<MonoBehaviour>{ this, visualManager});
            GameService.PauseAnimators();
            // The list is built before disabling, so that only objects this comic switched off are
            // switched back on later.
            gameObjectsWhichHaveBeenDisabledDuringComics = this.CreateListOfGameObjectsWhichShouldBeDisabledDuringComics();
            this.DisableGameObjectWhichShouldBeDisabledDuringComics();
            rewards_system.Disable();
            fade_screen.EnableNormal(this);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            comicsFinished = true;
        }	
	}

    void Update()
    {
        if (comicsFinished)
        {
            return;
        }
        this.ValidateCurrentPageSettings();
        if (transform.GetChild(currentPageID).gameObject.GetComponent<comics_page>().IsPageShowingFinished())
        {
            // The finished page is hidden unless it is the last one and showLastPageAfterFinish is
            // set; e.g. with 3 pages and the flag set, pages 0 and 1 are hidden and page 2 stays
            // on screen.
            if (currentPageID + 1 < transform.childCount || (showLastPageAfterFinish == false))
            {
                this.DisableCurrentPage();
                
            }
            this.NextPage();
        }
    }

    #endregion Библиотечные методы Unity

    #region Вспомогательные методы

    private void NextPage()
    {
        currentPageID++;
        if (currentPageID < 0)
        {
            throw new UnityException("Текущий ID страницы комикса некорректен!");
        }
        // Past the last page, restoring happens now unless the last page stays shown, in which
        // case OnDestroy does it; the game is unpaused either way.
        if (currentPageID >= transform.childCount)
        {
            if (showLastPageAfterFinish == false)
            {
                fade_screen.Disable(this);
                rewards_system.Enable();
                this.EnableGameObjectWhichHaveBeenDisabledDuringComics();
				this.gameObjectsWhichHaveBeenDisabledDuringComics.Clear();
            }
            comicsFinished = true;
            GameService.UnpauseGame();
        }        
        else
        {
            transform.GetChild(currentPageID).gameObject.SetActive(true);            
        }
    }

	/// <summary>
	/// Does the restoring that NextPage skips when showLastPageAfterFinish is set;
	/// comics_player.finished destroys the object once the comic is finished.
	/// </summary>
	void OnDestroy() {
		if(showLastPageAfterFinish){
			fade_screen.Disable(this);
			rewards_system.Enable();
			this.EnableGameObjectWhichHaveBeenDisabledDuringComics();			
			this.gameObjectsWhichHaveBeenDisabledDuringComics.Clear();
		}
	}

    private void DisableCurrentPage()
    {
        if (currentPageID < 0 || currentPageID >= transform.childCount)
        {
            throw new UnityException("Текущий ID страницы комикса некорректен!");
        }
        GameObject currentComicsPage = this.transform.GetChild(currentPageID).gameObject;
        currentComicsPage.SetActive(false);
        // Each picture inside the page is hidden as well as the page itself.
        foreach (Transform childComicsPicture in currentComicsPage.transform)
        {
            childComicsPicture.gameObject.SetActive(false);
        }        
    }

    private void DisableGameObjectWhichShouldBeDisabledDuringComics()
    {
        foreach (var gameObjectWhichHaveBeenDisabledDuringComics in gameObjectsWhichHaveBeenDisabledDuringComics)
        {
            gameObjectWhichHaveBeenDisabledDuringComics.SetActive(false);
        }
    }

    private void EnableGameObjectWhichHaveBeenDisabledDuringComics()
    {
        foreach (var gameObjectWhichHaveBeenDisabledDuringComics in gameObjectsWhichHaveBeenDisabledDuringComics)
        {
            gameObjectWhichHaveBeenDisabledDuringComics.SetActive(true);
        }
    }

    private List<GameObject> CreateListOfGameObjectsWhichShouldBeDisabledDuringComics()
    {
        List<GameObject> gameObjectsWhichShouldBeDisabledDuringComics = new List<GameObject>();

        if ((scene_event_dispatcher.getSceneFlowControllerObject() != null)
            && (scene_event_dispatcher.getSceneFlowControllerObject().GetComponentInChildren<in_game_menu_handler>() != null)
            && (scene_event_dispatcher.getSceneFlowControllerObject().GetComponentInChildren<in_game_menu_handler>().menuButton != null))
        {
            gameObjectsWhichShouldBeDisabledDuringComics.Add(scene_event_dispatcher.getSceneFlowControllerObject().GetComponentInChildren<in_game_menu_handler>().menuButton);
        }        

        // Only objects active in the hierarchy are kept, so a menu button that was already hidden
        // is not shown when the comic ends.
        return (from x in gameObjectsWhichShouldBeDisabledDuringComics where x.activeInHierarchy == true select x).ToList();
    }

    /// <summary>
    /// Throws if the index is out of range or the page lacks comics_page, so Update never reads a
    /// missing component.
    /// </summary>
    private void ValidateCurrentPageSettings()
    {
        if (currentPageID < 0 || currentPageID >= transform.childCount)
        {
            throw new UnityException("Текущий ID страницы комикса некорректен!");
        }
        if (transform.GetChild(currentPageID).gameObject.GetComponent<comics_page>() == null)
        {
            throw new UnityException("У игрового объекта страницы комикса отсутствует скрипт comics_page!");
        }
    }

    #endregion Вспомогательные методы
}
