// Stand-in for the GAF player's movie clip, not the player itself: no animation asset is read and
// nothing is drawn. It only keeps the clip's sequences and steps its frame number as the player does.
using System.Collections.Generic;
using UnityEngine;

namespace GAF.Core
{
    public class GAFSequence
    {
        public string name;
        public int startFrame;
        public int endFrame;
    }

    public class GAFMovieClip : MonoBehaviour
    {
        /// <summary>How many frames a sequence gets when no asset describes it.</summary>
        public const int placeholderFrames = 10;
        /// <summary>The clip's sequences; a host may add its own.</summary>
        public readonly List<GAFSequence> sequences = new List<GAFSequence>();
        public GAFSequence currentSequence;
        public int internalFrameNumber;
        private bool _playing;

        public GAFMovieClip()
        {
            setSequence("Default", false);
        }

        public int currentFrameNumber
        {
            get { return internalFrameNumber; }
        }

        // Update is called once per frame
        void Update()
        {
            if (_playing)
            {
                internalFrameNumber = internalFrameNumber >= currentSequence.endFrame ? currentSequence.startFrame : internalFrameNumber + 1;
            }
        }

        /// <summary>Goes to the sequence's first frame, even when it is the current one.</summary>
        public void setSequence(string name, bool play)
        {
            currentSequence = sequences.Find(s => s.name == name);
            if (currentSequence == null)
            {
                int start = sequences.Count == 0 ? 1 : sequences[sequences.Count - 1].endFrame + 1;
                currentSequence = new GAFSequence { name = name, startFrame = start, endFrame = start + placeholderFrames - 1 };
                sequences.Add(currentSequence);
            }
            internalFrameNumber = currentSequence.startFrame;
            _playing = _playing || play;
        }

        public void play()
        {
            _playing = true;
        }

        public void stop()
        {
            _playing = false;
        }
    }
}
