/*
 * Slot in the bin where a dropped item is parented: its transform, a layer number that offsets the
 * item's sorting order, and a busy flag that starts false and is set when the slot is taken.
 */
using UnityEngine;

namespace GameCore.Model
{
    /// <summary>
    /// Точка, в которую кладётся предмет (в корзине)
    /// </summary>
    public class HolderPoint
    {
        public Transform Position { get; private set; }

        public int LayerNumber { get; private set; }

        public bool IsBusy { get; set; }

        public HolderPoint(Transform position, int layerNumber)
        {
            Position = position;
            LayerNumber = layerNumber;
            IsBusy = false;
        }
    }
}
