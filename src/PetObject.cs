/// <summary>
/// 游戏基础对象
/// </summary>
public class PetObject : UnityObject
{
}
