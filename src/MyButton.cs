/*
 * Button that moves a text root with its state. Normal and highlighted put it at NormalPos;
 * pressed and disabled put it at DisablePos, which by default is 6.7 units lower. Any other state
 * leaves it where it was.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボタン。ボタン内のテキストをボタン押下によって移動させます。
/// </summary>
public class MyButton : Button
{
    [SerializeField]
    private RectTransform _rectTransformTextRoot = null;

	[SerializeField]
	public Vector2 NormalPos = new Vector2(0, 0);
	[SerializeField]
	public Vector2 DisablePos = new Vector2(0, -6.7f);

	protected override void DoStateTransition(SelectionState state, bool instant)
    {
        // The base call keeps the usual Selectable transition, such as the colour tint, before the
        // text is moved.
        base.DoStateTransition(state, instant);
        switch (state)
        {
            case SelectionState.Normal:
            case SelectionState.Highlighted:
                _rectTransformTextRoot.anchoredPosition = NormalPos;
                break;
            case SelectionState.Pressed:
            case SelectionState.Disabled:
                _rectTransformTextRoot.anchoredPosition = DisablePos;
                break;
            default:
                break;
        }
    }
}
