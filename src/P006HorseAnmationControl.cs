/// <summary>
/// The values of the training horse's animator parameters: "TrainingType" says what the horse
/// meets, and "Progress" how it goes; at an obstacle Progress is 0 to fail it and 1 to clear it.
/// </summary>
public class P006HorseAnmationControl
{
    //训练场景物件类型
    public enum E_SceneItemType
    {
        eNone = 0,//跑动
        eHurdle = 1,//跨栏
        eTabbing = 2,//绕桩
        eCircle = 3,//转圈
        eLodging = 4,//训练结束
    }

    //动画进度
    public enum E_AnimaotrProgressType
    {
        eTrainingStart = 1,//开始跑动，与 P006Scene 进场时的 1 相同
        eTrainingEnd = 2,//训练结束
    }
}
