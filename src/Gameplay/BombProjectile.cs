/*
 * Pooled bomb that flies in an arc, can be smashed by the player and disappears after three
 * seconds. Awake both initialises it and spawns it at the origin. Spawn reactivates and relaunches
 * it, and Destroy deactivates it and moves it back to the origin so Spawn can reuse it. Listeners
 * learn of a smash through OnSmashed and of a hit on the target box through OnTriggerCollision.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    [RequireComponent(typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D))]
    public class BombProjectile : TouchableObject
    {
        internal static event Action<BombProjectile> OnTriggerCollision;
        internal static event Action<BombProjectile> OnSmashed;

        [SerializeField]
        private Rigidbody2D _rigidbody;

        [SerializeField]
        private BoxCollider2D _collider;

        [SerializeField]
        private GameObject _FxOnDestroy;

        private bool _isSmashed;

        /// <summary>
        /// Lifetime countdown in seconds, reset to 3 by each Spawn. Update calls Destroy once it
        /// reaches zero, and the deactivation then stops further Updates.
        /// </summary>
        private float _timeToDisable = 3f;

        private void Awake()
        {
            Init();
            Spawn(Vector2.zero);
        }

        protected override void Update()
        {
            base.Update();
            _timeToDisable -= Time.deltaTime;
            if (_timeToDisable <= 0f)
            {
                Destroy();
            }
        }

        /// <summary>
        /// Leaves the bomb inactive under the shared scene transform, and fetches any missing
        /// physics references from this object.
        /// </summary>
        internal override void Init()
        {
            base.Init();
            base.gameObject.SetActive(false);
            base.transform.SetParent(WaveManagerNew.sceneRef);
            if (!_rigidbody)
            {
                _rigidbody = GetComponent<Rigidbody2D>();
            }
            if (!_collider)
            {
                _collider = GetComponent<BoxCollider2D>();
            }
        }

        internal void Spawn(Vector2 _position)
        {
            base.transform.position = _position;
            base.gameObject.SetActive(true);
            RegisterHotSpot();
            _collider.isTrigger = true;
            freeze = false;
            available = true;
            _isSmashed = false;
            _timeToDisable = 3f;
            Launch();
        }

        /// <summary>
        /// The impulse has an x of -0.3 times sign and a random y between 0.2 and 0.27, so the
        /// default sign of 1 throws the bomb left and upward.
        /// </summary>
        private void Launch(float sign = 1f)
        {
            float y = UnityEngine.Random.Range(0.2f, 0.27f);
            Vector2 force = new Vector2(-0.3f * sign, y);
            _rigidbody.AddForce(force, ForceMode2D.Impulse);
        }

        /// <summary>
        /// Velocity is cleared and OnSmashed is raised before Destroy deactivates the object.
        /// </summary>
        internal override void Smash()
        {
            Singleton<JalleTix>.Instance.AudioManager.Play2DSound(string.Empty, false, false, true);
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = 0f;
            _isSmashed = true;
            if (OnSmashed != null)
            {
                OnSmashed(this);
            }
            Destroy();
        }

        /// <summary>
        /// The destroy FX is a separate object that lives for 2 seconds after the bomb is
        /// deactivated.
        /// </summary>
        internal void Destroy()
        {
            UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(_FxOnDestroy, base.transform.position, Quaternion.identity), 2f);
            freeze = true;
            available = false;
            base.gameObject.SetActive(false);
            base.transform.position = Vector2.zero;
            _collider.isTrigger = true;
        }

        /// <summary>
        /// Only a collider named exactly BenTargetBox raises OnTriggerCollision, and the bomb stays
        /// active afterwards.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            string name = collision.name;
            if (name == "BenTargetBox" && OnTriggerCollision != null)
            {
                OnTriggerCollision(this);
            }
        }
    }
}
