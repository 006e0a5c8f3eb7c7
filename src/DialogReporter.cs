/*
 * Sets the dialog text once in Start, using a fixed message chosen by the inspector value
 * typeSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogReporter : MonoBehaviour
{
    public enum DIALOG_TYPE
    {
        CLEAR_DATA,
        MONEY_NOT_ENOUGHT
    }

    private string contentOfReport;
    public DIALOG_TYPE typeSelected;
    public Text txtReported;

    private void Start()
    {
        // A value with no matching case leaves txtReported unchanged.
        switch (typeSelected)
        {
            case DIALOG_TYPE.CLEAR_DATA:
                contentOfReport = "Data cleaned!";
                txtReported.text = contentOfReport;
                break;
            case DIALOG_TYPE.MONEY_NOT_ENOUGHT:
                contentOfReport = "You have not enought of Gem!";
                txtReported.text = contentOfReport;
                break;
        }
    }
}
