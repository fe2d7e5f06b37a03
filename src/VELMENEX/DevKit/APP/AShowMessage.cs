/*
 * Subclasses supply how the message appears; callers pass only the text.
 */
namespace VELMENEX.DevKit.APP
{
    /// <summary>
    /// 游戏内显示Toast或Alert弹窗
    /// </summary>
    public abstract class AShowMessage : KBI<AShowMessage>
    {
        public abstract void ShowMessage(string msg);
    }
}
