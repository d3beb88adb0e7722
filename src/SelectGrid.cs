using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择界面: the Select panel that StartUI opens; its animator and gold count are set from there.
/// </summary>
public class SelectGrid : MonoBehaviour
{
    public static SelectGrid _instance;

    public Animator atr;
    public Text playerGoldCount_Text;

    private void Awake()
    {
        _instance = this;
    }
}
