/*
 * Runs a modal popup window with a set of buttons, using a small state machine. Open and Close
 * only record a request, and each Update hands it to CheckRequest. CheckRequest starts a
 * transition only from a resting state, so a request made during an animation waits until that
 * animation ends. SetState carries out each transition: opening activates the window and scales it
 * up, and closing scales it down and then deactivates it, raising the four events along the way. A
 * button press counts only while the window is fully open; it stores the button index, requests a
 * close, and hands the index to the Open callback either at the click or after the close
 * animation.
 */
using UnityEngine;
using System;

namespace ellania.Battle
{
    /// <summary>
    ///	ConfirmationWindow
    /// </summary>
    public class ConfirmationWindow : MonoBehaviour
    {
        /// <summary>
        ///	リクエスト
        /// </summary>
        public enum Request
        {
            kNone,
            kOpen,
            kClose
        }
        /// <summary>
        /// Pending request read by CheckRequest; kNone means nothing is waiting.
        /// </summary>
        private Request request_ = Request.kNone;
        
        /// <summary>
        ///	状態
        /// </summary>
        public enum State
        {
            kOpening,
            kOpen,
            kClosing,
            kClose
        }
        /// <summary>
        /// Starts as kClose; Initialize also calls SetState(kClose) from Awake, which deactivates
        /// window_.
        /// </summary>
        private State state_ = State.kClose;
        public State state {
            get { return state_; }
        }
        
        /// <summary>
        ///	コールバック・タイミング
        /// </summary>
        public enum CallbackTiming
        {
            kClicked,
            kClosed
        }
        
        /// <summary>
        ///	コールバック
        /// </summary>
        private Action<int> callback_ = null;
        
        /// <summary>
        ///	コールバック・タイミング
        /// </summary>
        private CallbackTiming callback_timing_ = CallbackTiming.kClosed;
        
        /// <summary>
        ///	レスポンス
        /// </summary>
        private int response_ = -1;
        
        /// <summary>
        ///	開く
        /// </summary>
        public void Open(Action<int> callback )
        {
            Open( callback, CallbackTiming.kClosed );
        }
        
        /// <summary>
        ///	開く
        /// </summary>
        public void Open(Action<int> callback, CallbackTiming callback_timing )
        {
            // Replaces any callback from an earlier Open that has not fired yet. response_ goes
            // back to -1, so a window shut by Close() without a button press reports -1.
            callback_ = callback;
            callback_timing_ = callback_timing;
            response_ = -1;
            // This is only a request. The window opens on the next Update if state_ is kClose, or
            // later, once a running close animation has ended.
            request_ = Request.kOpen;
        }
        
        /// <summary>
        ///	閉じる
        /// </summary>
        public void Close()
        {
            // This is also only a request. It is applied once state_ is kOpen, so a close asked
            // for during the opening animation happens after that animation finishes.
            request_ = Request.kClose;
        }
        
        /// <summary>
        ///	ボタン押下時の通知
        /// </summary>
        public void ButtonClick( int index )
        {
            // Goes through the same kOpen check as a tk2d button press, so calls made at any other
            // time are ignored.
            OnButtonClick( index );
        }
        
        /// <summary>
        ///	ウィンドウオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject window_ = null;
        
        /// <summary>
        ///	ボタンオブジェクト
        /// </summary>
        [SerializeField]
        private tk2dUIItem[] buttons_ = null;

        /// <summary>
        ///	アニメーション時間
        /// </summary>
        [SerializeField]
        private float open_time_ = 1.0f;
        /// <summary>
        /// Seconds for the shrink to zero scale when closing; open_time_ above is the grow time.
        /// </summary>
        [SerializeField]
        private float close_time_ = 0.3f;

        /// <summary>
        ///	開始
        /// </summary>
        private void Awake()
        {
            Initialize();
        }

        /// <summary>
        ///	更新
        /// </summary>
        private void Update()
        {
            CheckRequest();
        }

        /// <summary>
        ///	初期化
        /// </summary>
        private void Initialize()
        {
            for ( int i = 0; i < buttons_.Length; ++i )
            {
                // Each iteration gets its own copy because a for-loop variable is shared by every
                // lambda created in the loop. Capturing i directly would give every handler the
                // value i has after the loop.
                int index = i;
                buttons_[index].OnClick += () =>
                {
                    OnButtonClick( index );
                };
            }

            // Puts the window into its closed look at startup: window_ is deactivated and
            // on_closed is raised.
            SetState( State.kClose );
        }

        /// <summary>
        ///	ボタンがクリックされたときの処理
        /// </summary>
        private void OnButtonClick( int index )
        {
            // Clicks during opening or closing, or while the window is closed, are dropped.
            if ( state_ == State.kOpen )
            {
                response_ = index;
                // With kClicked timing the callback below still runs while state_ is kOpen; the
                // close itself only starts on the next Update.
                Close();
                if ( callback_ != null && callback_timing_ == CallbackTiming.kClicked )
                {
                    // callback_ is cleared before the call, so it fires once per Open, and an Open
                    // made inside the callback keeps its new callback.
                    var callback = callback_;
                    callback_ = null;
                    callback( response_ );
                }
            }
        }

        /// <summary>
        ///	リクエストを確認
        /// </summary>
        private void CheckRequest()
        {
            switch ( request_ )
            {
            case Request.kClose:
                // From kOpen the close starts and the request is consumed. From kOpening the
                // request stays pending until the open animation reaches kOpen.
                if ( state_ == State.kOpen )
                {
                    request_ = Request.kNone;
                    SetState( State.kClosing );
                }
                if ( state_ == State.kClosing ||
                     state_ == State.kClosing )
                {
                    request_ = Request.kNone;
                }
                break;
                
            case Request.kOpen:
                // From kClose the open starts. While the window is closing the request waits, and
                // if the window is already opening or open the request is simply consumed.
                if ( state_ == State.kClose )
                {
                    request_ = Request.kNone;
                    SetState( State.kOpening );
                }
                if ( state_ == State.kOpening ||
                     state_ == State.kOpen )
                {
                    request_ = Request.kNone;
                }
                break;
            }
        }

        /// <summary>
        ///	状態をセットする
        /// </summary>
        private void SetState( State state )
        {
            // state_ is set before any event fires, so handlers that read state see the new value.
            state_ = state;
            switch ( state )
            {
            case State.kOpening:
                // on_open is raised before window_ is activated and before the scale animation
                // starts.
                if ( on_open != null )
                {
                    on_open();
                }
                window_.SetActive ( true );
                // Scale goes from 0 to 1 over open_time_; when the TimeUpdater ends,
                // WindowScaleAnimation_Opend moves the state to kOpen.
                WindowScaleAnimation ( 0.0f, 1.0f, open_time_ ).OnEnd ( WindowScaleAnimation_Opend );
                break;

            case State.kOpen:
                if ( on_opened != null )
                {
                    on_opened();
                }
                break;

            case State.kClosing:
                if ( on_close != null )
                {
                    on_close();
                }
                // window_ stays active while it shrinks and is deactivated only when
                // WindowScaleAnimation_Closed sets kClose.
                WindowScaleAnimation ( 1.0f, 0.0f, close_time_ ).OnEnd ( WindowScaleAnimation_Closed );
                break;

            case State.kClose:
                window_.SetActive ( false );
                if ( on_closed != null )
                {
                    on_closed();
                }
                break;
            }
        }
        
        /// <summary>
        ///	拡大アニメーションクラスを作成する
        /// </summary>
        private TimeUpdater WindowScaleAnimation( float from, float to, float time )
        {
            Transform window_transform = window_.transform;
            Vector3 from_scale = Vector3.one * from;
            Vector3 to_scale = Vector3.one * to;
            // The start scale is applied at once, so the window does not show its previous scale
            // before the first update.
            window_transform.localScale = from_scale;
            // Each transition adds a new TimeUpdater component to this game object. Its update
            // callback lerps window_'s localScale between the two uniform scales by the
            // OutQuad-eased value t.
            var updater = TimeUpdater
                .AddComponent( gameObject, time )
                .TimeFunc( TimeFunc.OutQuad )
                .OnUpdate( (t) =>
            {
                window_transform.localScale = Vector3.Lerp( from_scale, to_scale, t );
            } );
            return updater;
        }
        
        /// <summary>
        ///	開くアニメーションを終了
        /// </summary>
        private void WindowScaleAnimation_Opend()
        {
            SetState( State.kOpen );
        }
        
        /// <summary>
        ///	閉じるアニメーションを終了
        /// </summary>
        private void WindowScaleAnimation_Closed()
        {
            SetState( State.kClose );
            // kClose is set first, so window_ is already hidden and on_closed has fired before a
            // kClosed-timing callback receives response_.
            if ( callback_ != null && callback_timing_ == CallbackTiming.kClosed )
            {
                var callback = callback_;
                callback_ = null;
                callback( response_ );
            }
        }

        /// <summary>
        ///	開くイベント
        /// </summary>
        public event System.Action on_open = null;
        /// <summary>
        /// on_opened fires at the end of the grow animation, on_close as shrinking starts, and
        /// on_closed once the window is hidden.
        /// </summary>
        public event System.Action on_opened = null;
        public event System.Action on_close = null;
        public event System.Action on_closed = null;
    }
}
