/*
 * Shows the login state on a menu panel by swapping the login and logout buttons and setting the
 * displayed user name and profile picture.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
internal class BKFBPanel : BKMenuPanel
{
    public BKButton login;
    public BKButton logout;
    public BKButton invite;
    public BKButton score;
    public UILabel usernameLabel;
    public UITexture userProfilePicture;

    internal bool pictureSet = false;

    /// <summary>
    /// The buttons switch only when all four button fields are assigned, even though invite and
    /// score are never shown or hidden here.
    /// </summary>
    internal void switchButtonActivated(bool logged)
    {
        if (logout != null && login != null && invite != null && score != null)
        {
            if (logged == false)
            {
                logout.gameObject.SetActive(false);
                login.gameObject.SetActive(true);
            }
            else
            { 
                logout.gameObject.SetActive(true);
                login.gameObject.SetActive(false);
            }
        }
    }

    internal void SetUserName(string username)
    {
        if (usernameLabel != null)
        {
            usernameLabel.text = username;
        }
    }

    /// <summary>
    /// pictureSet becomes true only when the texture is actually applied, so an unassigned
    /// UITexture leaves it false.
    /// </summary>
    internal void SetUserProfilePicture(Texture profilePicture)
    {
        if (userProfilePicture != null)
        {
            userProfilePicture.mainTexture = profilePicture;
            pictureSet = true;
        }
    }
}
