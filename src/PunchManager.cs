using System;
using UnityEngine;

/// <summary>
/// Spawns a punch projectile from this transform toward a touched point and raises OnPunchDone when
/// each one finishes.
/// </summary>
public class PunchManager : MonoBehaviour
{
    public static Action<PunchManager> OnPunchDone;

    [SerializeField]
    private GameObject _missilePrefab;

    private float _timeSinceLastPunch;
    Ben10GameMode _currentGameMode;

    [SerializeField, Range(-1f, 0f)]
    float infSpace = -0.25f;
    [SerializeField, Range(0f, 1f)]
    float supSpace = 0.25f;

    internal void Init()
    {
        _currentGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        _missilePrefab = Singleton<JalleTix>.Instance.GameManager.GetPunchPrefabAsGameobject();
    }
    void Update()
    {
        _timeSinceLastPunch += Time.deltaTime;
    }

    public void LaunchMissile(Vector3 _punchLocation)
    {
        Vector3 dir = _punchLocation - transform.position;
        float magnitude = dir.magnitude;
        // Angle in degrees from +x to the punch direction, -180..180; points below this position
        // give a negative angle. A location equal to this position gives
        // magnitude 0 and a NaN angle.
        float angle = Mathf.Acos((_punchLocation.x - transform.position.x) / magnitude) * Mathf.Rad2Deg;
        if (dir.y < 0f)
            angle = -angle;

        // Read before instantiating, because parenting the clone changes its localScale.
        Vector3 originalPunchScale = _missilePrefab.transform.localScale;

        GameObject g = Instantiate(_missilePrefab, transform) as GameObject;
        PunchController p = g.GetComponent<PunchController>();

        // get the scale of the missile _after_ that parent update its own scale and _before_ it update its localScale again depends of parent transform
        float spritescale = g.transform.localScale.x;

        // reset the local scale to the original value
        g.transform.localScale = originalPunchScale;

        g.transform.localPosition = Vector3.zero;

        // Subscribed per instance; the handler unsubscribes and destroys it, so nothing is left
        // attached.
        p.Init( transform.position, _punchLocation, angle);
        p.OnPunchFinished += HandlePunchFinished;
        _timeSinceLastPunch = 0f;
    }

    GameData.ECharacterState GetPoseFromImpact(float _yPosition)
    {
        // Any y at or above infSpace counts as high; supSpace plays no part here.
        if (_yPosition >= infSpace)
            return GameData.ECharacterState.FightHigh;
        else
            return GameData.ECharacterState.FightLow;
    }

    /// <summary>
    /// Listeners run before the punch object is destroyed.
    /// </summary>
    void HandlePunchFinished(PunchController _punch)
    {
        if (OnPunchDone != null)
            OnPunchDone(this);
        _punch.OnPunchFinished -= HandlePunchFinished;
        Destroy(_punch.gameObject);
    }
}
