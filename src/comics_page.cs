/*
 * Shows the child pictures of one comic page in order and moves on each time the current picture's
 * comics_picture reports that it is done. On start it shifts the page so the combined bounds of
 * all pictures are centred on the main camera, then activates the first picture; a page with no
 * pictures is finished at once. The parent comics component polls IsPageShowingFinished to move to
 * the next page.
 */
using UnityEngine;

public class comics_page : MonoBehaviour
{
    #region Поля

    private bool pageShowingFinished;  

    /// <summary>
    /// Index of the current picture among this transform's children.
    /// </summary>
    private int currentPictureID;

    #endregion Поля

    #region Методы интерфейса

    public bool IsPageShowingFinished()
    {
        return pageShowingFinished;
    }

    #endregion Методы интерфейса

    #region Библиотечные методы Unity

    void Start ()
    {
        if (transform.childCount > 0)
        {
            this.PlacePageInCenterOfScreen();
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            pageShowingFinished = true;
        }	
	}

    void Update()
    {
        if (pageShowingFinished)
        {
            return;
        }
        this.ValidateCurrentPictureSettings();
        // A picture is activated only after the previous one finishes, and earlier pictures are
        // not deactivated here, so they build up on the page.
        if (transform.GetChild(currentPictureID).gameObject.GetComponent<comics_picture>().IsPictureShowingFinished())
        {
            this.NextPicture();
        }
    }
    #endregion Библиотечные методы Unity

    #region Вспомогательные методы

    private void NextPicture()
    {
        currentPictureID++;
        if (currentPictureID < 0)
        {
            throw new UnityException("Текущий ID изображения некорректен!");
        }
        // Past the last picture the page is done; comics then hides the page and all its pictures.
        if (currentPictureID >= transform.childCount)
        {
            pageShowingFinished = true;
        }
        else
        {
            transform.GetChild(currentPictureID).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Encapsulate grows the first picture's bounds to cover every picture, and the page moves by
    /// the x and y offset between the camera and that centre, leaving z unchanged; e.g. camera at
    /// (0,0) and bounds centred at (3,-1) move the page by (-3,1).
    /// </summary>
    private void PlacePageInCenterOfScreen()
    {
        if (transform.childCount < 1)
        {
            throw new UnityException("У игрового объекта страницы комикса отсутствуют дочерние игровые объекты изображений!");
        }
        GameObject firstChildPicture = transform.GetChild(0).gameObject;
        if (firstChildPicture.GetComponent<SpriteRenderer>() == null)
        {
            throw new UnityException("У игрового объекта изображения комикса отсутствует компонент SpriteRenderer!");
        }
        Bounds rendererBounds = firstChildPicture.renderer.bounds;
        for (int i = 1; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<SpriteRenderer>() == null)
            {
                throw new UnityException("У игрового объекта изображения комикса отсутствует компонент SpriteRenderer!");
            }
            rendererBounds.Encapsulate(this.transform.GetChild(i).renderer.bounds);
        }
        Vector3 cameraPosition = Camera.main.transform.position;
        // The Vector3 difference is converted to Vector2, which drops z.
        Vector2 differenceBetweenCameraPositionAndPageRendererCenter = cameraPosition - rendererBounds.center;
        transform.position += new Vector3(differenceBetweenCameraPositionAndPageRendererCenter.x, differenceBetweenCameraPositionAndPageRendererCenter.y, 0); 
    }

    /// <summary>
    /// Throws on an out-of-range index or a picture without comics_picture, so Update never reads a
    /// missing component.
    /// </summary>
    private void ValidateCurrentPictureSettings()
    {
        if (currentPictureID < 0 || currentPictureID >= transform.childCount)
        {
            throw new UnityException("Текущий ID изображения некорректен!");
        }
        if (transform.GetChild(currentPictureID).gameObject.GetComponent<comics_picture>() == null)
        {
            throw new UnityException("У игрового объекта изображения комикса отсутствует скрипт comics_picture!");
        }
    }

    #endregion Вспомогательные методы
}
