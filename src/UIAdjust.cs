/*
 * Scales the attached object evenly by the screen's long-to-short side ratio divided by 16:9,
 * using the screen size read in Awake.
 */
using UnityEngine;

public class UIAdjust : MonoBehaviour {

    private GameObject camera;
    //标准宽/高
    private float standardRatio = 16f / 9f;
    //当前宽/高
    private float width;
    private float height;

    void Awake()
    {
        width = Screen.width;
        height = Screen.height;
    }

    // Use this for initialization
    void Start () {
        camera = gameObject;
        
        // Swapping makes width the longer side, so a portrait screen gives the same ratio as its
        // landscape form.
        if (width < height)
        {
            float tmp = height;
            height = width;
            width = tmp;
            Debug.Log("修改后屏幕大小width:" + width + " height:" + height);
        }


        float ratio = width / height;

        // Example: a 1024x768 screen gives a ratio of about 1.333, so either branch sets the scale
        // to 0.75 on every axis.
        if (standardRatio > ratio)
        {
            //防止背景露出
            camera.transform.localScale = new Vector3(ratio / standardRatio, ratio / standardRatio, ratio / standardRatio);
        }
        else
        {
            camera.transform.localScale = new Vector3(ratio / standardRatio, ratio / standardRatio, ratio / standardRatio);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
