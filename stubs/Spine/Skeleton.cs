// Stand-in for the Spine runtime's Skeleton: only its type is used (SubmeshInstruction.skeleton).
namespace Spine
{
    public class Skeleton
    {
    }
}
