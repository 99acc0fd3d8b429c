using UnityEngine;
using ellania.Iap;

namespace ellania.Iap {

	/// <summary>
	/// Iap test main.
	/// </summary>
	public class IapTestMain : SceneMain<IapTestMain> {

		/// <summary>
		/// Gets the server_path.
		/// </summary>
		/// <value>The server_path.</value>
		public string server_path { get { return server_path_; } }

		/// <summary>
		/// The server_path.
		/// </summary>
		[SerializeField]
		private string server_path_ = string.Empty;
	}
}
