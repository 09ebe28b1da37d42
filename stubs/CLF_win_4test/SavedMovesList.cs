/*
 * Stand-in for the CLF_win_4test undo history, which no package registry serves: saved game states
 * with a cursor on the current one. Undo steps back, redo steps forward again; adding a state drops
 * those that could have been redone, and at most MaxHistory states are kept, the oldest dropped first.
 */
using System.Collections.Generic;
using System.IO;

namespace CLF_win_4test
{
    public static class UIControls
    {
        public static class SavedMovesList
        {
            static readonly List<MemoryStream> states = new List<MemoryStream>();
            static int current = -1;

            public static int MaxHistory { get; set; }

            public static void AddUndo(MemoryStream state)
            {
                states.RemoveRange(current + 1, states.Count - current - 1);
                states.Add(state);
                while (states.Count > MaxHistory && states.Count > 1)
                    states.RemoveAt(0);
                current = states.Count - 1;
            }

            public static bool CanUndo
            {
                get { return current > 0; }
            }

            public static bool CanRedo
            {
                get { return current < states.Count - 1; }
            }

            public static MemoryStream GetUndo()
            {
                return states[--current];
            }

            public static MemoryStream GetRedo()
            {
                return states[++current];
            }
        }
    }
}
