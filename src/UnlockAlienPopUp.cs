/*
 * Shows a popup with the icon and localized name of a newly unlocked alien; a null alien or the OK
 * click hides it.
 */
using UnityEngine;

public class UnlockAlienPopUp : MonoBehaviour
{
    public UILabel alienName;
    public UISprite alienIcon;

    public void setUnlockedAlien(GameData.AlienData alienUnlocked){
        if(alienUnlocked!=null){

        gameObject.SetActive(true);
            alienIcon.spriteName = alienUnlocked.Icon;
            alienName.text = getName(alienUnlocked._nameId);
            alienName.bitmapFont = FontManageur.GetCurrentFont();
        }else{
            gameObject.SetActive(false);
        }

    }

    public void OnclickOk(){
        gameObject.SetActive(false);

    }

    /// <summary>
    /// Builds a localization key from the uppercased type name: a type Foo looks up MENU_FOO_NAME.
    /// </summary>
    string getName(GameData.AlienType type){
    string transform = type.ToString().ToUpper();
    string result = string.Format("{0}_{1}_NAME","MENU",transform);
        return Localization.Get(result);

    }
}
