/*
 * Tapping redeem trims the input and takes one of three paths: empty text only asks for a code,
 * the dev-mode code raises DevModeToggled and leaves the message as it was, and any other code
 * goes to CheckCode. The answer arrives later through the two redeemer events subscribed in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using BrivaVia;

/// <summary>
/// Takes a code from the player: the dev-mode code toggles dev mode, any other is checked by the
/// code redeemer, and a redeemable one is marked redeemed and its reward handed on.
/// </summary>
public class CodeRedeemerPanel : MonoBehaviour
{
    public GameObject panel;
    public InputField codeInput;
    public Text messageText;
    public CodeRedeemer codeRedeemer;

    public event Action<int, int> OnCodeReward;
    public event Action DevModeToggled;

    void Start()
    {
        codeRedeemer.CodeRedeemable += HandleCodeRedeemable;
        codeRedeemer.CodeNonredeemable += HandleCodeNonredeemable;
    }

    public void Show()
    {
        codeInput.text = string.Empty;
        messageText.text = string.Empty;
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);
    }

    public void RedeemTapped()
    {
        string code = codeInput.text.Trim();

        if (string.IsNullOrEmpty(code))
        {
            messageText.text = "Enter a code";
        }
        else if (code == DataProvider.Misc.GetValue("devModeCode"))
        {
            if (DevModeToggled != null)
            {
                DevModeToggled();
            }
        }
        else
        {
            // This message stays until one of the two handlers below replaces it with the code's
            // description or the refusal reason.
            messageText.text = "Checking...";
            codeRedeemer.CheckCode(code);
        }
    }

    private void HandleCodeRedeemable(string code)
    {
        CodeRedeemer.RedeemableCodeData data = codeRedeemer.GetCodeData(code);
        // The code is marked redeemed and its description shown before any OnCodeReward listener
        // is called.
        codeRedeemer.SetCodeRedeemed(code);
        messageText.text = data.description;

        if (OnCodeReward != null)
        {
            OnCodeReward(data.rewardType, data.rewardAmount);
        }
    }

    private void HandleCodeNonredeemable(string code, string reason)
    {
        messageText.text = reason;
    }
}
