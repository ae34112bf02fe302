/// <summary>
/// Names the three axes X, Y and Z, valued 0 to 2.
/// </summary>
enum EAxis {
    X,
    Y,
    Z
}
