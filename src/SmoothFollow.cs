/*
 * Places the camera behind the target each frame after movement, offset by the bike's slope and
 * height read from the Motorcycle_Controller found above the target. Each offset eases 10% of the
 * way toward its goal per frame, and the camera then looks at the target plus targetOffset.
 */
using UnityEngine;
 
[AddComponentMenu("Camera-Control/Smooth Follow C#")]
public class SmoothFollow : MonoBehaviour {
	public Vector3 positionOffset;
	public Vector3 targetOffset;
	public Transform target;

	private Vector3 cameraPointer;
	private Motorcycle_Controller controller;

	public Vector3 SlopeOffsetPos;
	public Vector3 SlopeOffsetRot;

	private Vector3 targetSlope;
	private Vector3 currentSlope;

	private Vector3 targetHeight;
	private Vector3 currentHeight;

	Vector3 heightOffset = new Vector3(0, 5, -2.5f);

	void LateUpdate () {
		if (!target) return;

		// Looked up lazily, once, because the controller's Start assigns the target at run time.
		if (!controller  && target)
			controller = target.GetComponentInParent<Motorcycle_Controller>();

		if (!controller) return;

		cameraPointer = target.position + targetOffset;

		float f_Slope = controller.GetSlopeRange();
		float f_Height = controller.GetHeightRange();

		// A slope of 0.5 gives no offset and 1.5 or more gives the full SlopeOffsetPos, since Lerp
		// clamps t to 0..1; an airborne bike reports 0 and so gets none.
		targetSlope = Vector3.Lerp(Vector3.zero, SlopeOffsetPos, f_Slope - 0.5f);
		// A height of 1 to 5 is remapped to 0 to 1 for the amount of heightOffset. For example, a
		// height of 3 gives half of heightOffset, which is (0, 2.5, -1.25).
		targetHeight = Vector3.Lerp(Vector3.zero, heightOffset,RemapTo(f_Height,1,5,1,2) - 1);

		currentSlope = Vector3.Lerp(currentSlope, targetSlope, 0.1f);
		currentHeight = Vector3.Lerp(currentHeight, targetHeight, 0.1f);

		
		float x = target.position.x + positionOffset.x + currentSlope.x;
		float y = target.position.y + positionOffset.y + currentSlope.y + currentHeight.y;
		float z = target.position.z + positionOffset.z + currentSlope.z + currentHeight.z;

		transform.position = new Vector3(x, y, z);
		transform.LookAt(cameraPointer);
	}

	/// <summary>
	/// Linear map with no clamping; sourceMin must differ from sourceMax.
	/// </summary>
	public float RemapTo(float f, float sourceMin, float sourceMax, float targetMin, float targetMax)
	{
		return targetMin + (f - sourceMin) * (targetMax - targetMin) / (sourceMax - sourceMin);
	}
}
