using UnityEngine;

/// <summary>
/// A one by one quad is scaled to fill the camera frustum at DistanceFromCamera.
/// </summary>
[RequireComponent(typeof(FeedbackTexture))]
class BasicFeedbackQuad : BasicQuad
{
    public Camera fromCamera;
    public float DistanceFromCamera = 15.0f;

    protected override void Awake()
    {
        width = 1.0f;
        height = 1.0f;
        CurrentHeightUnit = HeightUnit.HU_YHeight;
        base.Awake();
        
        ComputeScaleAndPosition();
    }

    private void ComputeScaleAndPosition()
    {
        transform.LookAt(Vector3.back);
        // The world corners at that depth give the visible size, for example 2·15·tan(fov/2) high.
        Vector3 BottomLeftViewportPosition = fromCamera.ViewportToWorldPoint(new Vector3(0f, 0f, DistanceFromCamera));
        Vector3 TopRightViewportPosition = fromCamera.ViewportToWorldPoint(new Vector3(1f,1f, DistanceFromCamera));

        Vector3 Diff = TopRightViewportPosition - BottomLeftViewportPosition;

        // We need to compute the center of the camera's viewport
        Vector3 CenterOfCamera = fromCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, DistanceFromCamera));

        // Compute dot product to get width and height from camera coordinate system
        float wd = Vector3.Dot(fromCamera.transform.right, Diff);
        float hd = Vector3.Dot(fromCamera.transform.up, Diff); 

        // Update current transform to cover the whole camera's viewport
        transform.localScale = new Vector3(wd, hd, 1.0f);
        transform.localRotation = Quaternion.identity;

        // At the center of the camera viewport
        transform.position = CenterOfCamera;

    }
}
