using UnityEngine;
using LitJson;

/// <summary>
/// Implementers fill themselves from the given EEJson and return whether that succeeded.
/// </summary>
public interface EEJsonObjectInterface
{
    /// <summary>
    /// 实例化对象(返回成功号)
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    bool fromJson(EEJson json);
}

/// <summary>
/// Implementers show item tips at the given position inside the given panel.
/// </summary>
public interface ITipsBase
{
    /// <summary>
    /// 道具tips
    /// </summary>
    void ShowTips( UnityEngine.Vector3 vec, GameObject panel);
}

/// <summary>
/// 消息框中支持特殊按钮功能类型
/// </summary>
public enum IdtSpType
{
    /// <summary>
    /// none is 0, so an unset value means no special button.
    /// </summary>
    none,
    delPanel,
}

/// <summary>
/// tips 分类
/// </summary>
public enum K_V_Type
{
    /// <summary>
    /// 未知
    /// </summary>
    NONE,
    /// <summary>
    /// 道具
    /// </summary>
    BASE_ITEM_NAME,
    /// <summary>
    /// 门客
    /// </summary>
    BASE_HERO_NAME,
    /// <summary>
    /// 天赋
    /// </summary>
    FEATURE_NAME,
    /// <summary>
    /// 阵地
    /// </summary>
    GATE_BUILD_NAME,
    /// <summary>
    /// 商城
    /// </summary>
    MARKET_GOODS_NAME,
    /// <summary>
    /// 庄园
    /// </summary>
    HOME_BUILD_NAME,
    /// <summary>
    /// 门客技能
    /// </summary>
    HERO_SKILL_NAME,
    /// <summary>
    /// 礼包
    /// </summary>
    GIFT_NAME
}
