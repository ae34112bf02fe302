/*
 * Runs the super power: setting IsBlasting to true starts a camera shake, a looping sound and the
 * screen effect, then Update fires BlastQuantity blasts TimeBetweenBlast seconds apart. Each blast
 * spawns one punch projectile per target toward random points around this position. When a
 * projectile finishes after the last blast, IsBlasting turns false, which empties the power gauge,
 * refreshes the play panel and stops the sound and effect. OnSuperPowerChangedState reports each
 * change. Init must run first, since it sets the game mode, feedback manager, target array and
 * prefab.
 */
using UnityEngine;
using System;

class SuperPowerController : MonoBehaviour
{
    Ben10FeedbackManager ben10FeedbackManager;
    public int BlastQuantity = 3;
    public float DistanceToBlastCenter = 5f;
    public float TimeBetweenBlast = 0.5f;
    [SerializeField]
    int _projectilPerBlast = 8;

    public static Action<bool> OnSuperPowerChangedState;

    Vector3[] _projectileTarget;
    GameObject _punch;
    bool _isBlasting;
    float _timeToNextBlast;
    float _blastTimer;
    int _blastRemaining;
    int _powerSoundIndex = -1;

    Ben10GameMode currentGamemode;

    public bool IsBlasting
    {
        get { return _isBlasting; }
        set
        {
            // Assigning the same value again does nothing, so start and stop effects run once per
            // change.
            if (_isBlasting != value)
            {
                _isBlasting = value;
                if (_isBlasting)
                {
                    ShakParameter param = currentGamemode.feedBackManageur.GetShakeParametersByID(EShakType.SuperPowerIdl);
                    if (param.isActive)
                        currentGamemode.CameraShaker.DoShake(param.intensity, param.decay);
                    // Timer at 0 makes Update fire the first blast on the next frame; with 3
                    // blasts 0.5 s apart they come at about 0, 0.5 and 1 second.
                    _blastTimer = 0;
                    _blastRemaining = BlastQuantity;
                    _powerSoundIndex = JalleTix.Instance.AudioManager.Play2DSound("SFX_SuperPowerHits", true, false, true);

                    ben10FeedbackManager.PlaySuperPowerEffect();

                }
                else
                {
                    // Ending the super power empties the gauge.
                    JalleTix.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>().power = 0f;
                    JalleTix.Instance.UIManager.GetPanel<PlayPanel>()[0].UpdatePower();
                    ben10FeedbackManager.StopSuperPowerEffect();
                    JalleTix.Instance.AudioManager.StopSound(_powerSoundIndex);
                }


                if (OnSuperPowerChangedState != null)
                    OnSuperPowerChangedState(_isBlasting);

            }
        }
    }


    internal void Init()
    {
        currentGamemode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<Ben10GameMode>();
        ben10FeedbackManager = (Ben10FeedbackManager)JalleTix.Instance.UIManager.feedbackManager;

        _projectileTarget = new Vector3[_projectilPerBlast];
        _punch = Singleton<JalleTix>.Instance.GameManager.GetPunchPrefabAsGameobject();
    }

    void Update()
    {
        if (_isBlasting)
        {
            _blastTimer -= Time.deltaTime;
            // After the last blast the effect and sound are stopped here; the state itself turns
            // false in HandlePunchFinished.
            if (_blastRemaining <= 0)
            {

                ben10FeedbackManager.StopSuperPowerEffect();
                JalleTix.Instance.AudioManager.StopSound(_powerSoundIndex);
            }
            else if (_blastTimer <= 0)
            {
                _blastRemaining--;
                Blast();
                _blastTimer = TimeBetweenBlast;
            }
        }
    }

    void GenerateRandProjectileTargetPos()
    {
        for (int i = 0; i < _projectileTarget.Length; i++)
        {
            Vector2 normalized = UnityEngine.Random.insideUnitCircle.normalized;
            // Targets sit DistanceToBlastCenter away in x and y along a random direction, with z
            // offset by the same distance.
            _projectileTarget[i] = transform.position + new Vector3(normalized.x, normalized.y, 1f) * DistanceToBlastCenter;
        }
    }

    internal void Blast()
    {
        GenerateRandProjectileTargetPos();
        for (int i = 0; i < _projectileTarget.Length; i++)
        {
            // Each projectile is a new instance, destroyed in HandlePunchFinished.
            GameObject _missileObject = (GameObject)Instantiate(_punch);
            _missileObject.GetComponent<PunchController>().OnPunchFinished += HandlePunchFinished;
            PunchController p = _missileObject.GetComponent<PunchController>();
            // The angle uses the target's x offset from this position over DistanceToBlastCenter,
            // kept within -1..1; targets below this position give a negative angle.
            float angle = Mathf.Acos(Mathf.Clamp((_projectileTarget[i].x - transform.position.x) / DistanceToBlastCenter, -1f, 1f)) * Mathf.Rad2Deg;
            if (_projectileTarget[i].y < transform.position.y)
                angle = -angle;
            // For a target straight left, x offset -5 over 5 gives acos(-1), so 180 degrees.
            p.Init(transform.position, _projectileTarget[i], angle);
        }
    }

    void HandlePunchFinished(PunchController _punch)
    {
        _punch.OnPunchFinished -= HandlePunchFinished;
        // Only a projectile finishing after the last blast ends the super power.
        if (_blastRemaining <= 0)
            IsBlasting = false;
        Destroy(_punch.gameObject);
    }

    internal void SetPowerGaugePercentage(float value)
    {
        // Percent from 0 to 100 becomes a fraction of maxPower; 50 gives half, 150 clamps to full.
        value = Mathf.Clamp(value, 0, 100) * 0.01f;
        currentGamemode.power = currentGamemode.maxPower * value;
    }

}
