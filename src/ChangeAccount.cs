/*
 * Account entry panel. Confirming plays a sound and checks that both text fields are non-empty.
 * Only then are the name and password sent to C2SManager.LoginWithName, and the panel hides either
 * way. When a field is empty, a dialog shows the login error, and its callback reopens the panel.
 * The static singleton lets other scripts call ClearUserInfo.
 */
using UnityEngine;

public class ChangeAccount : MonoBehaviour
{
    #region property

    public static ChangeAccount singleton;

    public GameObject obj_AccountPanel;

    public UITextField textField_ID;
    public UITextField textField_Password;

    /// <summary>
    /// Set by CheckInputContent, so that method has to run before this flag is read.
    /// </summary>
    private bool isInputValid;

    #endregion

    #region unity life circle
    void Awake()
    {
        singleton = this;
    }
    #endregion

    #region custom function

    public void ClearUserInfo()
    {
        isInputValid = false;
        textField_ID.Text = string.Empty;
        textField_Password.Text = string.Empty;
    }

    void CheckInputContent()
    {
        string name = textField_ID.Text;
        string pwd = textField_Password.Text;

        if (name == string.Empty || pwd == string.Empty)
        {
            isInputValid = false;
            DialogManager.instance.Init(string.Empty, GlobalText.LoginError, InputNameAgain);
        }
        else
        {
            isInputValid = true;
        }
    }

    private void InputNameAgain()
    {
        obj_AccountPanel.SetActive(true);
    }
    #endregion

    #region press call back

    void Invoke_CancalOperation()
    {
        SoundController.m_pIns.PlaySoundByName("Back");
        obj_AccountPanel.SetActive(false);
    }

    void Invoke_ConfirmAccount()
    {
        SoundController.m_pIns.PlaySoundByName("Select");
        CheckInputContent();

        if (isInputValid)
        {
            C2SManager.m_pIns.LoginWithName(textField_ID.Text, textField_Password.Text, 1, null, null);
        }

        obj_AccountPanel.SetActive(false);
    }
    #endregion
}
