/*
 * Contract for objects offering a single parameterless Interact action.
 */
namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public interface IInteractable
    {
        public void Interact();
    }
}
