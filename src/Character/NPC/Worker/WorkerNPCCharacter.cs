/*
 * NPCCharacter subtype that privately exposes the inherited properties field as
 * CharacterProperties.
 */
using Runtime.Calvivik.HeroesFacade.Character.NPC;
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC.Worker
{
    public class WorkerNPCCharacter : NPCCharacter
    {
        private CharacterPropertiesScriptableObject CharacterProperties => properties;
    }
}
