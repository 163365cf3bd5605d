using UnityEngine;

/// <summary>
/// Класс, хранящий настройки т.н. "увеличения" изображения страниц комикса
/// </summary>
public class comics_picture_zoom_settings : MonoBehaviour 
{
    /// <summary>
    /// Точка на изображении комикса для "увеличения", отсчитываемая от левого верхнего угла изображения
    /// (ось Y направлена вниз). Обе координаты должны быть >= 0 и не превышать соответствующих размеров изображения.
    /// </summary>
    public Vector2 pointOnPictureForZoom;    

    /// <summary>
    /// Длительность увеличения страницы комикса в указанной точке
    /// </summary>
    public float zoomDuration;

    /// <summary>
    /// Приращение размера камеры в ортографической проекции
    /// Применяется при "увеличении" страницы комикса. 
    /// Является уменьшением размера камеры в ортографической проекции в единицу времени.
    /// Должно быть положительным
    /// </summary>
    public float incrementOfCameraSizeForZoom;

    /// <summary>
    /// Rules: the increment must be above 0; the duration must not be negative, and 0 gives no zoom
    /// frames; the point must lie inside the picture's size, with the origin at the top-left and y
    /// pointing down.
    /// </summary>
    public void ValidateZoomSettings(Renderer pictureRenderer)
    {
        if (pictureRenderer == null)
        {
            throw new UnityException("У игрового объекта изображения на странице комикса отсутствует компонент Renderer!");
        }
        if (this.incrementOfCameraSizeForZoom <= 0)
        {
            throw new UnityException("Некорректно задано приращение размера камеры для увеличения изображения!");
        }
        if (this.zoomDuration < 0)
        {
            throw new UnityException("Некорректно задана длительность увеличения изображения в указанной точке!");
        }
        else
        {
            // The point is compared in world units against the picture's current bounds.
            if (this.pointOnPictureForZoom.x < 0 || this.pointOnPictureForZoom.y < 0
                || this.pointOnPictureForZoom.x > pictureRenderer.bounds.size.x
                || this.pointOnPictureForZoom.y > pictureRenderer.bounds.size.y)
            {
                throw new UnityException("Некорректно задана точка для увеличения изображения на странице комикса!");
            }
        }
    }    
}
