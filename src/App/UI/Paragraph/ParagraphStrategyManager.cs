/*
 * Assigns PartOfWordId to each paragraph object so that FastContextualParagraphCreator keeps equal
 * ids on one line. It walks the list from the second object on, filling a ParagraphScanner with
 * the current and previous object. It picks a strategy from the runtime type of the current
 * object's SrcBehaviour, and when no registered strategy handles it, PStrategyConcatenatedText
 * sets the id. The scanner's counter supplies new ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.QuestionType_DragnDrop;
using Fenremex.App.QuestionType_Highlight;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.IAP;

namespace Fenremex.App.UI.Paragraph
{
    public class ParagraphStrategyManager
    {
        ParagraphScanner scanner;
        PStrategySimple strategySimple;
        PStrategyConcatenatedText strategyConcatenatedText;
        Dictionary<Type, IParagraphTypeStrategy> Strategies;

        [Inject]
        public ParagraphStrategyManager()
        {
            // Keys are matched by exact runtime type through GetType, so subclasses of these types
            // are not found.
            this.Strategies = new Dictionary<Type, IParagraphTypeStrategy>() {
                { typeof(DropItem), new PStrategyDropItem() },
                { typeof(DragSlot), new PStrategyDragSlot() },
                { typeof(DragItem), new PStrategyDragItem() },
                { typeof(HighlightPen), new PStrategySimple() },
                { typeof(SubscriptionInfoBlock), new PStrategySimple()}
            };

            strategySimple = new PStrategySimple();
            strategyConcatenatedText = new PStrategyConcatenatedText();
        }

        public List<ParagraphObject> ConvertToParagraphObjects<T>(List<T> list) where T : IParagraphObjectConvertable
        {
            var paraObjs = list.ConvertAll<ParagraphObject>(item => item.ToParagraphObject());
            SetPartOfWordIds(paraObjs);
            return paraObjs;
        }

        public List<ParagraphObject> ConvertToParagraphObjects(List<GameObject> list)
        {
            // These wrappers have no SrcBehaviour, so every object after the first goes to
            // strategySimple.
            var paraObjs = list.ConvertAll<ParagraphObject>(go => new ParagraphObjectGameObject(null, go));
            SetPartOfWordIds(paraObjs);
            return paraObjs;
        }

        /// <summary>
        /// A strategy based design.
        /// 1. scan for former type and latter type. 
        /// 2. Figure out the strategy for setting partOfWordId
        /// </summary>
        public void SetPartOfWordIds(List<ParagraphObject> paraObjs)
        {
            // A fresh scanner restarts the id counter at 0 on every call. Example with text
            // objects whose source type is not registered: Hel, lo, a space and world get ids 0,
            // 0, 1 and 2. Text after non-separator text shares its id, while separators and text
            // after them take the next id.
            scanner = new ParagraphScanner();

            if (paraObjs.Count == 0) { return; }
            // A single object gets id 0; the loop starts at index 1 because the scanner needs a
            // previous object.
            if (paraObjs.Count < 2) { paraObjs[0].PartOfWordId = 0; return; }

            paraObjs[0].PartOfWordId = scanner.partOfWordId;
            for (int i = 1; i < paraObjs.Count; i++)
            {
                scanner.Update(paraObjs, i);

                // A false result falls back to the concatenated-text strategy.
                if (!SetPartOfWordIdForStrategy(scanner)) { this.strategyConcatenatedText.SetPartOfWordId(scanner); }
            }
        }

        private bool SetPartOfWordIdForStrategy(ParagraphScanner scanner)
        {
            // Objects without a source behaviour use strategySimple and count as handled.
            if (scanner.current.SrcBehaviour == null)
            {
                // any of the objects just created/cloned from the UI, does not have a SrcBehaviour.
                this.strategySimple.SetPartOfWordId(scanner);
                return true;
            }

            // A game-object wrapper with a source behaviour runs strategySimple and then still
            // goes through the lookup below, whose result decides the return value.
            if (scanner.current is ParagraphObjectGameObject)
            {
                // any of the objects just created/cloned from the UI, does not have a SrcBehaviour.
                this.strategySimple.SetPartOfWordId(scanner);
            }

            // Returns false for unregistered types and when the registered strategy returns false.
            return Strategies.ContainsKey(scanner.current.SrcBehaviour.GetType()) &&
                    Strategies[scanner.current.SrcBehaviour.GetType()].SetPartOfWordId(scanner);
        }
    }
}
