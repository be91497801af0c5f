/*
 * A plain value struct holding two string identifiers for an interaction.
 */
using System;
namespace Runtime.Signals
{
    public struct InteractionArgs
    {
        public String level_id;
         public String game_id;
    }
}
