/*
 * Character subclass carrying the Employee that NPCSpawner assigns after instantiating it.
 */
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC
{
    public class NPCCharacter : Character
    {
        public Employee Employee;
    }
}
