/*
 * Holds the running mission's questions as a linked list of PlayItems behind a sentinel head whose
 * value is null. A cursor tracks the current node, with QuestionIndex at -1 on the sentinel and 0
 * on the first question. Init builds the list from a start response, positions the cursor and
 * prepares assets for the items ahead. AnswerQuestionResponse merges any questions sent with an
 * answer and advances the cursor. Assets go through the injected image and audio caches, which
 * Flush clears.
 */
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenremex.App.Mission
{
    [Singleton]
    public class MissionPlaylist
    {
        [Inject]
        private Bus bus;

        [Inject("ImageCache20")]
        private IImageDownloader imageDownloader;

        [Inject("AudioCache20")]
        private IAudioDownloader audioDownloader;

        private SmartLogger logger = SmartLogger.GetLogger<MissionPlaylist>();

        private LinkedList<PlayItem> playList = new LinkedList<PlayItem>();
        private LinkedListNode<PlayItem> _currentItem;

        /// <summary>
        /// How many items after the cursor get their assets prepared each time PrefetchQuestions
        /// runs.
        /// </summary>
        private int QUESTIONS_TO_PREFETCH = 2;

        /// <summary>
        /// On the sentinel this returns null.
        /// </summary>
        internal PlayItem currentItem
        {
            get
            {
                return _currentItem.Value;
            }
        }

        public int QuestionIndex { get; private set; }

        public int NumberOfQuestions
        {
            get
            {
                // The sentinel is not counted: three questions make four nodes and a count of 3.
                return Enumerable.Count(playList) - 1;
            }
        }

        public bool IsEnd
        {
            get
            {
                // True only once the cursor has moved past the last node, where currentItem would
                // throw; on the last question it is still false, so that question gets prepared.
                return QuestionIndex >= NumberOfQuestions;
            }
        }

        [Inject]
        public MissionPlaylist()
        {
        }

        public void Init(SimpleJson.JsonObject startMissionResp)
        {
            PrepareQuestions(startMissionResp, 0);
        }

        public void Init(SimpleJson.JsonObject startMissionResp, int startIndex)
        {
            PrepareQuestions(startMissionResp, startIndex);
        }

        public void AnswerQuestionResponse(SimpleJson.JsonObject answerResp)
        {
            AnswerResponseReceived(answerResp);
        }

        public void Flush()
        {
            imageDownloader.Flush();
            audioDownloader.Flush();
        }

        /// <summary>
        /// Rebuilds the list from scratch, moves the cursor startIndex steps from the sentinel,
        /// prefetches from there, then steps once more. Prefetching before that last step covers
        /// the question about to become current. With three questions and startIndex 1, the cursor
        /// stops on the first question at index 0, the second and third are prepared, and MoveNext
        /// lands on the second at index 1.
        /// </summary>
        void PrepareQuestions(SimpleJson.JsonObject data, int startIndex)
        {
            QuestionIndex = -1;
            playList = new LinkedList<PlayItem>();
            playList.AddLast(new LinkedListNode<PlayItem>(null));
            _currentItem = playList.First;

            SimpleJson.JsonArray questions = (SimpleJson.JsonArray)data["questions"];
            for (int i = 0; i < questions.Count; i++)
            {
                CreatePlaylistItem((SimpleJson.JsonObject)questions[i]);
            }
            logger.Debug("No. of questions: {0}", playList.Count - 1);

            logger.Debug("Start Index: {0}", startIndex);
            for (int j = 0; j < startIndex; j++)
            {
                _currentItem = _currentItem.Next;
                QuestionIndex += 1;
            }

            PrefetchQuestions();

            MoveNext();
        }

        /// <summary>
        /// Either unloads an existing node's item and swaps in the new one, or appends a new node
        /// at the tail.
        /// </summary>
        void CreatePlaylistItem(PlayItem playItem, LinkedListNode<PlayItem> existingNode = null)
        {
            if (existingNode != null)
            {
                logger.Debug("Replace existing node");
                existingNode.Value.Unload();
                existingNode.Value = playItem;
            }
            else
            {
                playList.AddLast(playItem);
            }
        }

        /// <summary>
        /// Steps the cursor one node at a time by the index difference, then prefetches unless it
        /// has run past the end. Going from 0 to 2, for example, calls MoveNext twice.
        /// </summary>
        public void GoToQuestion(int questionNumber)
        {
            int abs = Math.Abs(QuestionIndex - questionNumber);
            if (questionNumber < QuestionIndex)
            {
                for (int i = 0; i < abs; i++)
                {
                    MovePrevious();
                }
            }
            else
            {
                for (int j = 0; j < abs; j++)
                {
                    MoveNext();
                }
            }

            if (!IsEnd)
            {
                PrefetchQuestions();
            }
        }

        void CreatePlaylistItem(SimpleJson.JsonObject questionData, LinkedListNode<PlayItem> existingNode = null)
        {
            CreatePlaylistItem(new PlayItem(new MissionQuestionModel(questionData, imageDownloader, audioDownloader), bus), existingNode);
        }

        void MovePrevious()
        {
            QuestionIndex -= 1;
            _currentItem = _currentItem.Previous;

            if (_currentItem == null)
            {
                logger.Warning("Playlist rewinded to the beginning");
            }
            else
            {
                logger.Debug("MovePrevious: {0} {1}", new object[] {QuestionIndex, _currentItem.Value.missionQuestionModel.question_id});
            }
        }

        void MoveNext()
        {
            QuestionIndex += 1;
            _currentItem = _currentItem.Next;
            
            if (_currentItem == null)
            {
                logger.Warning("Playlist reached end. QuestionIdx: {0}, NumberOfQuestions: {1}", QuestionIndex, NumberOfQuestions);
            }
            else
            {
                logger.Debug("MoveNext: {0} {1}", new object[] {QuestionIndex, _currentItem.Value.missionQuestionModel.question_id});
            }
        }

        /// <summary>
        /// Lines up the new questions with the nodes after the cursor. A node with a different id
        /// is replaced in place, a matching one is kept, and extra questions are appended; nodes
        /// beyond the end of the response are left as they are. With [q3, q4] after the cursor and
        /// a response of [q3, q5, q6], q3 stays, q4 becomes q5 and q6 is appended.
        /// </summary>
        void MergeQuestions(SimpleJson.JsonArray questions)
        {
            logger.Debug("MergeQuestions");

            LinkedListNode<PlayItem> node = _currentItem.Next;
            for (int i = 0; i < questions.Count; ++i)
            {
                SimpleJson.JsonObject newQuestion = (SimpleJson.JsonObject)questions[i];
                if (node != null)
                {
                    if (!node.Value.missionQuestionModel.question_id.Equals((string)newQuestion["id"]))
                    {
                        logger.Debug("Replace item {0} with new item {1}", node.Value.missionQuestionModel.question_id, (string)newQuestion["id"]);
                        CreatePlaylistItem(newQuestion, node);
                    }
                    else
                    {
                        logger.Debug("Item already exist in the end of playlist in correct position");
                    }
                }
                else
                {
                    CreatePlaylistItem(newQuestion);
                }

                node = (node == null) ? null : node.Next;
            }
            PrefetchQuestions();
        }

        void AnswerResponseReceived(SimpleJson.JsonObject resp)
        {
            logger.Debug("AnswerResponseReceived");
            if (resp.ContainsKey("questions"))
            {
                MergeQuestions((SimpleJson.JsonArray)resp["questions"]);
            }


            // Past the last question the caches are flushed instead of advancing, so the cursor
            // stays where it is.
            if (IsEnd)
            {
                Flush();
            }
            else
            {
                MoveNext();
            }
        }

        /// <summary>
        /// Prepares up to QUESTIONS_TO_PREFETCH items after the cursor with no completion callback,
        /// or fewer if the list ends sooner.
        /// </summary>
        void PrefetchQuestions()
        {
            LinkedListNode<PlayItem> node = _currentItem.Next;
            for (int i = 0; node != null && i < QUESTIONS_TO_PREFETCH; ++i)
            {
                node.Value.Prepare(null);
                node = node.Next;
            }
        }
    }
}
