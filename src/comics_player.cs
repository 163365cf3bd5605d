/*
 * Instantiates a comic prefab, gives it the visual manager, scales it to the current camera, then
 * lets callers start it and poll for the end. finished destroys the comic object once it reports
 * done and returns true from then on.
 */
using UnityEngine;

public class comics_player
{
    private comics comicsComponent;

    public comics_player(GameObject comicsPrefab,visual_manager visualManager)
    {
        GameObject comicsGameObject = (GameObject)GameObject.Instantiate(comicsPrefab);
        comicsGameObject.SetActive(true);
        comicsComponent = comicsGameObject.GetComponent<comics>();
        comicsComponent.visualManager = visualManager;
        // The scale is the current size over the size that fits 19.2 units across, so the comic
        // grows or shrinks with the camera's view.
        comicsGameObject.transform.localScale *= Camera.main.orthographicSize / camera_utils.getCameraOrthographicSizeByWidth(19.2f);
    }

    public void play()
    {
        comicsComponent.enabled = true;
    }

    public bool playing()
    {
        return comicsComponent.enabled && !comicsComponent.IsComicsFinished();
    }

    public bool finished()
    {
        // A destroyed Unity object tests as false, so calls after destruction return true.
        if (comicsComponent)
        {            
            if (comicsComponent.IsComicsFinished())
            {
                GameObject.Destroy(comicsComponent.gameObject);
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
