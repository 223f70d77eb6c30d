using System.Collections.Generic;

namespace ZennoRia
{
    /// <summary>
    /// The undo history (Program.srvUndo): snapshots of the workspace XML, each with the caption
    /// of the step that led to it. The current state counts as the first undo entry and as the
    /// first redo entry, so undo is possible from two undo entries on, redo from two redo
    /// entries on. Entry i (1 and up) of either list is reached by undoing or redoing i steps.
    /// </summary>
    public class UndoManager
    {
        private class Snapshot
        {
            public string Caption;
            public string XML;
        }

        private List<Snapshot> _states = new List<Snapshot>();
        private int _current = -1;

        /// <summary>
        /// Records a new current state; the states that could be redone are dropped.
        /// </summary>
        public void Add(string Caption, string XML)
        {
            _states.RemoveRange(_current + 1, _states.Count - _current - 1);
            _states.Add(new Snapshot { Caption = Caption, XML = XML });
            _current = _states.Count - 1;
        }

        /// <summary>The current state and those before it.</summary>
        public int UndoCount
        {
            get { return _current + 1; }
        }

        /// <summary>The current state and those after it.</summary>
        public int RedoCount
        {
            get { return _states.Count - _current; }
        }

        /// <summary>The step one undo takes back.</summary>
        public string UndoCaption
        {
            get { return UndoItem(1); }
        }

        /// <summary>The step one redo does again.</summary>
        public string RedoCaption
        {
            get { return RedoItem(1); }
        }

        /// <summary>The last of the Steps that undoing Steps steps takes back.</summary>
        public string UndoItem(int Steps)
        {
            return _states[_current - Steps + 1].Caption;
        }

        /// <summary>The last of the Steps that redoing Steps steps does again.</summary>
        public string RedoItem(int Steps)
        {
            return _states[_current + Steps].Caption;
        }

        /// <summary>Goes Steps back and returns the workspace XML of that state.</summary>
        public string Undo(int Steps)
        {
            _current -= Steps;
            return _states[_current].XML;
        }

        /// <summary>Goes Steps forward and returns the workspace XML of that state.</summary>
        public string Redo(int Steps)
        {
            _current += Steps;
            return _states[_current].XML;
        }
    }
}
