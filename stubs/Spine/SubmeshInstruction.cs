// Stand-in for spine-unity's SubmeshInstruction: the fields one submesh of a skeleton is built from.
using UnityEngine;

namespace Spine.Unity
{
    public struct SubmeshInstruction
    {
        public Skeleton skeleton;
        public int startSlot;
        public int endSlot;
        public Material material;
        public bool forceSeparate;
        public int preActiveClippingSlotSource;
        public int rawTriangleCount;
        public int rawVertexCount;
        public int rawFirstVertexIndex;
        public bool hasClipping;

        public int SlotCount
        {
            get { return endSlot - startSlot; }
        }

        public override string ToString()
        {
            return string.Format("[SubmeshInstruction: slots {0} to {1}, material {2}]", startSlot, endSlot, material == null ? "none" : material.name);
        }
    }
}
