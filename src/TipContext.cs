/*
 * Data for TipView: the text, the seconds to stay up after the enter animation ends, and a
 * completed callback. The callback is set after construction and runs when the exit animation
 * finishes.
 */
using UI;

public class TipContext : BaseContext
{
    /// <summary>
    /// tip的唯一id，用于生成新的时候销毁旧的
    /// </summary>
    public int id;

    public string content;
    
    /// <summary>
    /// 持续时间
    /// </summary>
    public float duraction;
    /// <summary>
    /// 进度条完成
    /// </summary>
    public System.Action completed;

    public TipContext(int _id, string _content, float _duraction) : base(UIType.TipView)
    {
        this.id = _id;
        this.content = _content;
        this.duraction = _duraction;
    }
}
