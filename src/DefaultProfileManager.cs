internal class DefaultProfileManager : BaseProfileManager<Ben10Profil>
{
    public DefaultProfileManager() : base()    
    {
        // One slot, so profile 0 is loaded and made current during construction.
        Initialize(1);
    }
}
