/*
 * Fills the profile's image and texts from LoginManager's owner account, and does nothing at all
 * when no account is logged in.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The own profile: avatar, name and chips of the logged-in account.
/// </summary>
public class UIProfilePage : MonoBehaviour
{
    [SerializeField] protected Image mHeadImage;
    [SerializeField] protected Text mNameText;
    [SerializeField] protected Text mChipsText;

    public void ShowInit()
    {
        AccountBaseInfo account = LoginManager.GetInstance().GetOwnerAccount();
        if (account == null)
        {
            return;
        }
        int icon;
        // A non-numeric icon leaves icon at 0, because TryParse sets its out value to zero on
        // failure, and head icon 0 is then requested.
        int.TryParse(account.icon, out icon);
        mHeadImage.sprite = UIManager.GetHeadIcon(icon);
        mNameText.text = account.name;
        mChipsText.text = TextUtility.FormatNumber(account.coin);
    }
}
