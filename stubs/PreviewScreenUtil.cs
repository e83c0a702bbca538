// Stand-in for the plugin's PreviewScreenUtil, written from its caller (XScaleModifayer): the
// object's renderer bounds on screen, in pixels, through the camera that shows it.
using UnityEngine;

public static class PreviewScreenUtil
{
	public static Rect getObjectBounds (GameObject obj)
	{
		Bounds b = obj.renderer.bounds;
		Camera cam = Scenes.CameraOf (obj);
		Vector3 lo = cam.WorldToScreenPoint (b.min), hi = cam.WorldToScreenPoint (b.max);
		return new Rect (System.Math.Min (lo.x, hi.x), System.Math.Min (lo.y, hi.y), System.Math.Abs (hi.x - lo.x), System.Math.Abs (hi.y - lo.y));
	}
}
