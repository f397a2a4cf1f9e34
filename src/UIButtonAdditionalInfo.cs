/*
 * Turns a UIButton's value-changed callback into event_UIButtonClick carrying the button's MyTag.
 * The RequireComponent attributes make both components present on the object.
 */
using UnityEngine;

[RequireComponent(typeof(MyTag))]
[RequireComponent(typeof(UIButton))]
public class UIButtonAdditionalInfo : MonoBehaviour
{
    public MyTag myTag;

    // Use this for initialization
    void Awake()
    {
        myTag = this.GetComponent<MyTag>();
    }

    void Start()
    {
        UIButton btn = this.GetComponent<UIButton>();
        // Removing before adding keeps ButtonClick registered only once.
        btn.RemoveValueChangedDelegate(this.ButtonClick);
        btn.AddValueChangedDelegate(this.ButtonClick);
    }

    private void ButtonClick(IUIObject obj)
    {
        if (obj is UIButton)
        {
            UIButton uiButton = obj as UIButton;
            MyTag tag = uiButton.GetComponent<MyTag>();
            if (this.event_UIButtonClick != null)
                this.event_UIButtonClick(tag);
        }
    }

    public event delegate_UIButtonClick event_UIButtonClick;

    /// <summary>
    /// Raises the event with the cached tag as if the button were clicked, without any UIButton
    /// involved.
    /// </summary>
    public void PerformClick()
    {
        if (this.event_UIButtonClick != null)
            this.event_UIButtonClick(myTag);
    }
}
