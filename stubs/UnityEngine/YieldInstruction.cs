// Stand-in for Unity's YieldInstruction (UnityEngine): the base of what a coroutine yields to wait.
namespace UnityEngine {
	public class YieldInstruction {
	}
}
