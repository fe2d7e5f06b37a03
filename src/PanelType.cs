/*
 * Defines an enum of nineteen panel identifiers, with no behavior of its own.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Members take integers from zero in declaration order, so inserting or reordering them changes
/// their stored values.
/// </summary>
public enum PanelType
{
    MainPanel,
    GamePanel,
    SettingPanel,
    ShopPanel,
    FastSpeedPanel,
    TaskPanel,
    LuckPanel,
    TimePropPanel,
    CurrencyPanel,
    LevelUpPanel,
    NewCarPanel,
    UpSpeedPanel,
    ResultPanel,
    OfflineRewardPanel,
    LotteryPanel,
    AirBagPanel,
    MoneyPanel,
    UpgradeCarPanel,
    SelectCarPanel
}
