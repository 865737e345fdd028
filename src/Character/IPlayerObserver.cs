/*
 * Contract for objects told about player events: entering an area, interacting with an object,
 * choosing a task, or custom text.
 */
namespace Runtime.Calvivik.HeroesFacade.Character
{
    public interface IPlayerObserver
    {
        public void OnPlayerEntersArea(string areaName);
        public void OnPlayerInteractsWithObject(string objectName);
        public void OnPlayerChoseTask(string taskName);
        public void OnCustomNotification(string notification);
    }
}
