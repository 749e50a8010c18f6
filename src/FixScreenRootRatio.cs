/*
 * Sets the UIRoot's manualHeight so that a 1280-wide design always fits. A screen taller than 16:9
 * gets a larger height: 1024×768 gives 1280 / 1024 × 768 = 960. Any other screen keeps 720.
 */
using UnityEngine;


public class FixScreenRootRatio : MonoBehaviour
{
	private  readonly int ManualWidth = 1280;
    private  readonly int ManualHeight = 720;
	void Awake()
	{
        UIRoot root = transform.GetComponent<UIRoot>();

		if (System.Convert.ToSingle(Screen.height) / Screen.width  >
			 System.Convert.ToSingle(ManualHeight) / ManualWidth)
		{
			root.manualHeight = Mathf.RoundToInt(System.Convert.ToSingle(ManualWidth) / Screen.width * Screen.height);
		}
		 else
		{
			root.manualHeight = ManualHeight;
		}
	}


}
