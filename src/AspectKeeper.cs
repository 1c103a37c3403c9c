/*
 * Sets the main camera's orthographic size from the screen's long-to-short side ratio, then
 * publishes the component as a static instance.
 */
using UnityEngine;

public class AspectKeeper : MonoBehaviour 
{
    public static AspectKeeper instance;
	public int nativeWidth = 768;
	public int nativeHeight = 1024;
	
	void Awake()
	{
		AdjustCameraAspect();
		instance = this;
	}

	public void AdjustCameraAspect() 
	{
        float height = Screen.height;
        float width = Screen.width;
        if (width > height)
        {
            height = Screen.width;
            width = Screen.height;
        }
        float ratio = height / width;
        float ratioChange = ratio - ((float)nativeHeight / nativeWidth);
        
        // At the native 1024/768 ratio the size is 512. A 1920x1080 screen gives a ratio change of
        // about 0.444 and a size of 682.
        int size = 512 + (int)(384f * ratioChange);
        Camera.main.orthographicSize = size;
    }
}
