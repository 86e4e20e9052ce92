/*
 * Keeps an artist list in a scrolling table in step with an alphabet index, in both directions.
 * Moving the alphabet slider springs the scroll view to the first item whose id starts with the
 * chosen letter, or with a non-letter for "#". Moving the panel selects the letter of the first
 * item lying past the current scroll offset. AddItem builds each entry from the item prefab and
 * passes its button click on through item_Button_Select_OnClick. Neither direction works until
 * Start has attached both handlers.
 */
using UnityEngine;

public class ArtistListController : ListController
{
    public UIToggle toggle_All;
    public UIToggle toggle_Male;
    public UIToggle toggle_Female;
    public UIToggle toggle_Group;

    public AlphabeticalRetrieveController alphabetController;

    protected override void Start()
    {
        base.Start();

        // Both directions are wired here. A selection made while scrolling does not raise the
        // slider's onChange: Select sets UIProgressBar.current around its write.
        scrollView.GetComponent<UIPanel>().onClipMove += AlphabeticalRetrieveController_ScrollView_Panel_OnChange;
        EventDelegate.Add(alphabetController.slider.onChange, AlphabeticalRetrieveController_Slider_OnChange);
    }

    void Test()
    {
        for (int i = 0; i < 500; i++)
            AddItem((((char)(65 + i))).ToString(), ((char)(65 + i)).ToString(), null);

        table.Reposition();
    }

    /// <summary>
    /// Strength passed to SpringPanel.Begin; a larger value makes the panel reach its target
    /// faster.
    /// </summary>
    const float springStrength = 8f;
    void AlphabeticalRetrieveController_Slider_OnChange()
    {
        if (string.IsNullOrEmpty(alphabetController.Selection))
            return;

        // Children are walked in table order, so the first match wins and the break skips the
        // rest.
        foreach (Transform child in table.children)
        {
            ArtistItemController controller = PrefabHelper.Find<ArtistItemController>(child.gameObject);
            if (string.IsNullOrEmpty(controller.id))
                continue;
            char first = controller.id[0];

            // "#" matches any id whose first character is not a letter, such as "7Days"; any other
            // selection is compared case-insensitively, so "a" matches an id starting with "A".
            if (alphabetController.Selection == "#")
            {
                if (char.IsLetter(first))
                    continue;
            }
            else if (string.Compare(first.ToString(), alphabetController.Selection, true) != 0)
                continue;

            // After the negation in SpringPanel.Begin, x keeps the panel's current horizontal
            // offset and y becomes the child's local y lowered by half its height, both shifted by
            // the clip softness. The whole vector is negated because the panel moves opposite to
            // its content.
            Vector3 scrollViewPos = child.localPosition;
            scrollViewPos.x = -scrollView.transform.localPosition.x;
            scrollViewPos.y -= child.GetComponent<UIWidget>().localSize.y / 2f;
            scrollViewPos.z = 0f;
            scrollViewPos.x += scrollView.panel.clipSoftness.x;
            scrollViewPos.y += scrollView.panel.clipSoftness.y;
            SpringPanel.Begin(scrollView.gameObject, -scrollViewPos, springStrength);
            break;
        }
    }

    void AlphabeticalRetrieveController_ScrollView_Panel_OnChange(UIPanel panel)
    {
        foreach (Transform child in table.children)
        {
            // A null child ends the scan at once.
            if (child == null)
                break;
            // Absolute values are compared, so the first child whose distance from the origin
            // exceeds the panel's scroll is taken. For example, with the panel at y 300, a child
            // at y -320 is chosen and one at y -280 is skipped.
            if (Mathf.Abs(scrollView.transform.localPosition.y) < Mathf.Abs(child.localPosition.y))
            {
                ArtistItemController controller = PrefabHelper.Find<ArtistItemController>(child.gameObject);

                if (string.IsNullOrEmpty(controller.id))
                    continue;

                alphabetController.Select(controller.id[0]);
                break;
            }
        }
    }

    public delegate void ArtistItemDelegate(ArtistItemController controller);
    public ArtistItemDelegate item_Button_Select_OnClick;

    /// <summary>
    /// The name only goes into the label; the id is stored on the item and drives both alphabet
    /// lookups. The lambda captures this item's controller, so each button reports its own entry.
    /// The delegate is read at click time, so subscribers added later still get clicks.
    /// </summary>
    public GameObject AddItem(string id, string name, string coverPath)
    {
        GameObject obj = NGUITools.AddChild(table.gameObject, prefab_Item);
        obj.name = "Artist Item - " + id;
        ArtistItemController itemController = PrefabHelper.Find<ArtistItemController>(obj);

        itemController.id = id;
        itemController.label_Name.text = name;

        EventDelegate.Add(itemController.button_Item.onClick, () =>
        {
            if (item_Button_Select_OnClick != null)
                item_Button_Select_OnClick(itemController);
        });

        return obj;
    }
}
