/// <summary>
/// 事件注册接口: listeners add their events in RegisterEvent and remove them in UnRegisterEvent.
/// </summary>
public interface EventListener
{
    void RegisterEvent();

    void UnRegisterEvent();
}
