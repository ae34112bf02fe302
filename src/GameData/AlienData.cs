/*
 * Holds one alien's configuration as a ScriptableObject asset. It stores the alien type, a lock
 * flag, icon, portrait and background names, a projectile, hit effects for minions and bosses, and
 * a Spine skeleton asset. Almost all values are read through get-only properties. IsLocked can
 * also be set, and GetName turns the type into a localized display name.
 */
namespace GameData
{
    using UnityEngine;

    public class AlienData : ScriptableObject
    {
        [SerializeField]
        internal AlienType _nameId = AlienType.None;

        [SerializeField]
        internal bool _isLocked = true;

        [SerializeField]
        private string _icon;

        [SerializeField]
        private string _lifeIcon;

        [SerializeField]
        private string _portrait;

        [SerializeField]
        private PunchController _projectile;

        [SerializeField]
        private GameObject _FXHitMinion;

        [SerializeField]
        private GameObject _FXHitBoss;

        [SerializeField]
        private Spine.Unity.SkeletonDataAsset _skeletonDataAsset;

        [SerializeField]
        internal string _alienBackground;

        [SerializeField]
        internal GameObject _alienBackgroundFX;

        [SerializeField]
        internal string _alienIconVS;	

		public AlienType NameId
		{
			get { return _nameId; }
		}

        public string GetName()
        {
			// Only five types have a localization key. Any other value, including None, falls
			// through to string.Empty, so a new type needs its own case here.
			switch (_nameId)
			{
				case AlienType.FourArms:
					return Localization.Get("MENU_FOURARMS_NAME");
				case AlienType.DiamondHead:
					return Localization.Get("MENU_DIAMONDHEAD_NAME");				
				case AlienType.OverFlow:
					return Localization.Get("MENU_OVERFLOW_NAME");			
				case AlienType.Wildvine:
					return Localization.Get("MENU_WILDVINE_NAME");			
				case AlienType.Heatblast:
					return Localization.Get("MENU_HEATBLAST_NAME");
				default:
					return string.Empty;
			}
        }		

        public bool IsLocked
        {
            get
            {
				return _isLocked;
            }
			set
			{
				_isLocked = value;
			}
        }

        public string Icon
        {
            get
            {
                return _icon;
            }
        }

        public string LifeIcon
        {
            get
            {
                return _lifeIcon;
            }
        }

        public string Portrait
        {
            get
            {
                return _portrait;
            }
        }

        public PunchController Projectile
        {
            get
            {
                return _projectile;
            }
        }

        public GameObject FXHitMinion
        {
            get
            {
                return _FXHitMinion;
            }
        }

        public GameObject FXHitBoss
        {
            get
            {
                return _FXHitBoss;
            }
        }

        public Spine.Unity.SkeletonDataAsset SkeletonDataAsset
        {
            get
            {
                return _skeletonDataAsset;
            }
        }

        private static bool s_IsLoaded = false;
        private static AlienData[] s_alienData = new AlienData[5];
    }
}
