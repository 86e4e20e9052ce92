/*
 * Adds the local player's score and rank labels to a ListController and overrides Start with an
 * empty body, so the base Start does not run. AdjustWidget pins a widget's left and right edges to
 * the scroll view, inset by margin on each side (margin 10 gives +10 on the left and -10 on the
 * right). The anchors refresh only on enable.
 */
using csproto;
using ResTable;
using UnityEngine;

// 排行榜排行信息控制脚本
public class RankListController : ListController
{
    // 玩家个人排行信息
    public UILabel label_Score;       // 所属玩家热度
    public UILabel label_Rank;        // 所属玩家玩家排行
    
    protected override void Start()
    {
    }

    public void AdjustWidget(UIWidget widget, int margin)
    {
        widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;

        widget.leftAnchor.target = scrollView.transform;
        widget.leftAnchor.absolute = margin;

        widget.rightAnchor.target = scrollView.transform;
        widget.rightAnchor.absolute = -margin;

        widget.ResetAnchors();
    }
}
