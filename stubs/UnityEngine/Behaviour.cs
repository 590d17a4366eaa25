// Stand-in for Unity's Behaviour (UnityEngine): a component that can be enabled and disabled.
namespace UnityEngine {
	public class Behaviour : Component {
		bool enabledField = true;

		// A disabled behaviour gets no updates; a script hears OnEnable / OnDisable when this changes.
		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField == value)
					return;
				enabledField = value;
				UpdateState();
			}
		}
	}
}
