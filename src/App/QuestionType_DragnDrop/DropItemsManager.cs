/*
 * Clears the drop list, then resolves one DropItem per model. Each item gets its model and index
 * and is kept in dropItems in model order.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using System.Collections.Generic;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public class DropItemsManager : MonoBehaviourV2
    {
		[InjectComponent("dropItems")]
		private ListBuilder dropListBuilder;
        public List<DropItem> dropItems;

		public virtual void ApplyModel(DropItemModel[] model){
			dropListBuilder.RemoveAll();
            dropItems = new List<DropItem>();
			for (int i = 0; i < model.Length; i++){
				DropItem dropItem = dropListBuilder.Resolve<DropItem>(i);
                dropItem.ApplyModel(model[i],i);
                dropItems.Add(dropItem);
            }
        }
    }
}
