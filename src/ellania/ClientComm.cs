/*
 * Holds the latest server response and state and turns the response into a message for display. It
 * maps failure states to actions: opening the maintenance page, returning to the Introduction
 * scene, or both.
 */
using System;
using UnityEngine;
using ellania.Tutorial;

namespace ellania {
public class ClientComm : MonoBehaviour {

	private ServerWebResponse	response_data_	= null;

	private ServerComm.STATE	server_state_	= ServerComm.STATE.WAIT;

	[SerializeField]
	private string				default_message_	= string.Empty;

	public ServerWebResponse response_data { set { response_data_ = value; } }

	public ServerComm.STATE server_state { get { return server_state_; } set { server_state_ = value; } }

	public T getResponse<T>() where T : ServerWebResponse {
		return response_data_ as T;
	}

	/// <summary>
	/// With no response, returns the inspector's default message. An exception message containing
	/// "Network", "Internal" or "Service" is swapped for one fixed message; anything else is
	/// returned as is.
	/// </summary>
	public string getMessage() {

		if(response_data_ == null) {
			return default_message_;
		}

		string l_message = response_data_.exception.Message;

		if((l_message.IndexOf("Network") >= 0)
		|| (l_message.IndexOf("Internal") >= 0)
		|| (l_message.IndexOf("Service") >= 0)) {
			l_message = "電波状況を確認し、改善されない場合はサーバーが込み合っている可能性があります。";
		}

		return l_message;
	}

	[System.Serializable]
	private class ErrorEvent {
		public ServerComm.STATE	state_		= ServerComm.STATE.WAIT;
		public string			message_	= string.Empty;
	}

	/// <summary>
	/// Returns false when the state was handled by leaving for the Introduction scene, and true
	/// when the caller may go on; MAINTENANCE opens the page first.
	/// </summary>
	public bool callFailureEvent(ServerComm.STATE in_state) {

		if(in_state == ServerComm.STATE.FATAL_ERROR
		|| in_state == ServerComm.STATE.FAILURE) {
			_eventMoveTitle();
			return false;
		}

		if(in_state == ServerComm.STATE.MAINTENANCE) {
			_eventMaintenance();
			_eventMoveTitle();
			return false;
		}
		if(in_state == ServerComm.STATE.VERSION_UPDATE) {
			_eventUpdate();
			_eventMoveTitle();
			return false;
		}

		return true;
	}

	/// <summary>
	/// At boot, FATAL_ERROR and FAILURE return true. MAINTENANCE only opens the page, while
	/// VERSION_UPDATE still moves to the Introduction scene.
	/// </summary>
	public bool callBootFailureEvent(ServerComm.STATE in_state) {

		if(in_state == ServerComm.STATE.MAINTENANCE) {
			_eventMaintenance();
			return false;
		}
		if(in_state == ServerComm.STATE.VERSION_UPDATE) {
			_eventUpdate();
			return false;
		}

		return true;
	}

	private void _eventMaintenance() {
		Application.OpenURL("http://support.example/support/maintenance.html");
	}

	/// <summary>
	/// Removes tutorial objects and stops all audio before switching scenes.
	/// </summary>
	private void _eventMoveTitle() {
		TutorialController.destroyTutorialObject();
		GameSystem.instance.audio_system.StopAll();

		GameSystem.scene_manager.setScene("Introduction", null);
	}

	private void _eventUpdate() {

		_eventMoveTitle();
	}
}

}	//namespace ellania
