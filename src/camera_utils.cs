/*
 * Converts between screen aspect ratio and orthographic camera size, and derives positions and
 * bounds from the main camera. Every member is static and reads Screen and Camera.main at call
 * time, so results follow the current resolution and the main camera's current size and position.
 * Visible width is the orthographic size (half the visible height) doubled and multiplied by the
 * aspect ratio; the size-by-width helpers run that relation in reverse.
 */
using UnityEngine;

/// <summary>
/// Класс, работа с размерами камеры
/// </summary>
public class camera_utils
{
/// <summary>
/// Получает размер камеры по ширине.
/// </summary>
/// <returns>The camera orthographic size by width.</returns>
/// <param name="worldBiggestWidth">World biggest width.</param>
	public static float getCameraOrthographicSizeByWidth(float worldBiggestWidth) {
		float screenHeight = Screen.height;
		float screenWidth = Screen.width;
		// Orthographic size is half the visible height, so the width is scaled by height over
		// width and then halved; e.g. a width of 19.2 on a 1920x1080 screen gives 1080*19.2/3840 =
		// 5.4.
		return (screenHeight * worldBiggestWidth) / (2 * screenWidth);
	}

    /// <summary>
    /// Fits a world width of 19.2 units across the screen; comics_player passes the same width
    /// directly when it scales comics.
    /// </summary>
    public static float calculateCameraOrthographicSizeByWidthForFullHD()
    {
        float rv = getCameraOrthographicSizeByWidth(19.2f);
        return rv;
    }
	
	public static float getCameraOrthographicSizeByHeight(float worldBiggestHeight) {
		// Fitting a height needs only half of it, since orthographic size is half the vertical
		// extent whatever the aspect ratio.
		return worldBiggestHeight * 0.5f;
	}
	
    public static float getCameraWidth()
    {
        // Full visible height (twice the orthographic size) times the aspect ratio; e.g. size 5.4
        // at 1920x1080 gives 19.2.
        return Screen.width * 2 * Camera.main.orthographicSize / Screen.height;
    }

    /// <summary>
    /// clouds_simple_move and credits test these bounds with Intersects against renderer bounds;
    /// the x and y extents hold only for an orthographic camera.
    /// </summary>
    public static Bounds getCameraBounds()
    {
        // The z centre and depth come from the clip plane distances in front of the camera,
        // spanning near to far.
        return new Bounds(    new Vector3(Camera.main.transform.position.x,  Camera.main.transform.position.y, Camera.main.transform.position.z + (Camera.main.farClipPlane + Camera.main.nearClipPlane) * 0.5f),
                              new Vector3(getCameraWidth(), Camera.main.orthographicSize * 2, Camera.main.farClipPlane - Camera.main.nearClipPlane));
    }

	/// <summary>
	/// Only x and y are moved, and the camera keeps its own z. With rendererShouldBeUsed the centre
	/// of the renderer bounds is used, which differs from the transform position when the pivot is
	/// off centre, and the target must then have a renderer.
	/// </summary>
	public static void centerCamera(GameObject target,bool rendererShouldBeUsed=true) {
		Transform cameraTransform = Camera.main.transform;
		Vector2 targetPos;
		if(rendererShouldBeUsed==true){
			targetPos= target.transform.renderer.bounds.center;
		}else{
			targetPos= target.transform.position;
		}
        Vector3 newCameraPos = new Vector3(targetPos.x, targetPos.y, cameraTransform.position.z);
        cameraTransform.position = newCameraPos;
	}

	/// <summary>
	/// Lines the camera's bottom edge up with the bottom of the target's renderer bounds: the
	/// object's y minus half its height, then up by the orthographic size. This uses position.y,
	/// not bounds.center, so it assumes the pivot sits at the vertical centre.
	/// </summary>
	public static void positionMainCameraAtBottomOfObjectSupplied(GameObject target) {
		Transform cameraTransform = Camera.main.transform;
		float newYCamPosition = target.transform.position.y
				- (target.transform.renderer.bounds.size.y * 0.5f) + Camera.main.orthographicSize;
        Vector3 newCameraPos = new Vector3(cameraTransform.position.x, newYCamPosition, cameraTransform.position.z);
        cameraTransform.position = newCameraPos;
	}
	
	/// <summary>
	/// Half the camera width reaches the screen edge, and the quotient adds more, counted in camera
	/// widths; e.g. camera x 0, width 19.2, fromLeft and 0.5 give 0 - 19.2*(0.5+0.5) = -19.2.
	/// </summary>
	public static float calculateXCoordinateOutsideMainCamera(bool fromLeft, float distanceAsQuotientOfWidthOfCamera) {
		if(distanceAsQuotientOfWidthOfCamera<0) {
			throw new System.Exception("Второй параметр должен быть >= 0!");
		}       
		int fromLeftValueToIntTransform = fromLeft ? -1 : 1;
		float xAxisCoordinate = Camera.main.transform.position.x + fromLeftValueToIntTransform *
			getCameraWidth() * (0.5f + distanceAsQuotientOfWidthOfCamera);
		return xAxisCoordinate;
	}
	
	public static float calculateRandomYCoordinateInsideMainCamera(float partOfHeightOfCameraToPlaceYWithin = 1) {
		if (partOfHeightOfCameraToPlaceYWithin <= 0 || partOfHeightOfCameraToPlaceYWithin > 1) {
			throw new System.Exception("Первый параметр должен быть > 0 и <= 1!");
		}
		// Random.value - 0.5 lies in -0.5..0.5, so with a part of 1 the result stays within half
		// the orthographic size of the camera's y, a band half the visible height.
		return Camera.main.transform.position.y + Camera.main.orthographicSize * partOfHeightOfCameraToPlaceYWithin * 
			(UnityEngine.Random.value - 0.5f);
	}

    /// <summary>
    /// Keeps the camera's x and y and moves forward along z to the near clip plane, plus offsetZ.
    /// </summary>
    public static Vector3 GetCameraPositionWithOffsetZ(float offsetZ)
    {
        return new Vector3(
            Camera.main.transform.position.x,
            Camera.main.transform.position.y,
            Camera.main.transform.position.z + Camera.main.nearClipPlane + offsetZ);
    }
}
