/*
 * Rule screen of the PvP menu. Entry opens a popup over a half-alpha mask, hides the launcher
 * panel, and subscribes the back handlers and four detail buttons, each of which opens the shared
 * popup window with one fixed message. While PvPMain flags the rule web view as displayed, each
 * update disables the two background buttons, opens the view once it has loaded and restores the
 * buttons when it closes. If the network is unreachable it force-closes the view and shows a
 * connection failure popup instead. The state sends Back only after Back has set end_, no web view
 * is shown and the closing fade and animation are done.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;


namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class RuleState : FsmStateAction
    {
        // メンバ変数の宣言

        public GameObject  active_object_;
        public ScaleAnimation scale_anime_;
        public BoxCollider2D back_button_collider_;
        public BoxCollider2D close_button_collider_;
        /// <summary>
        /// Indexed 0 to 3 by the four ToRuleDetail handlers; const members are implicitly static,
        /// so they can initialise this instance field.
        /// </summary>
        private string[] detail_message = 
        {
            RULE_DETAIL_MESSAGE_01,
            RULE_DETAIL_MESSAGE_02,
            RULE_DETAIL_MESSAGE_03,
            RULE_DETAIL_MESSAGE_04
        };
        private const string RULE_DETAIL_MESSAGE_01 = "ザクセスヘブンをプレイしているほかの人のパーティとバトルできます。\nバトル１回につき、スピリットを１つ消費します。\nスピリットは時間経過で回復するほか、マリアピースを使って回復することができます。";
        private const string RULE_DETAIL_MESSAGE_02 = "相手のパーティを全滅させた方が勝利です。\n\nただし、ヘブンドームではバトルのターン数に制限があり、一定数ターンが経過すると強制的にバトル終了となります。その場合、下記の項目のうち満たしている項目が多い方が勝利となります。\n・パーティの残りHP割合が相手より多い\n・相手に与えているダメージの合計値が相手より高い\n・ユニットの生存数が相手より多い\n項目数が同じだった場合には、挑戦者が敗北となります。";
        private const string RULE_DETAIL_MESSAGE_03 = "ヘブンドームで勝利すると「対戦Ｅｘｐ」が獲得できます。対戦Ｅｘｐを一定以上獲得すると「対戦ＲＡＮＫ」が上昇し、より強い人とマッチングするようになります。\n\nまた、対戦ＲＡＮＫが一定に達することで特別な報酬が得られます。";      
        private const string RULE_DETAIL_MESSAGE_04 = "ヘブンドームで勝利するとゴールドメダルが取得できます。\n取得したゴールドメダルは交換所で景品と交換することが可能です。";   

        private PvPMain pvp_main_;
        
        private bool end_;
        /// <summary>
        /// Set once open() has been called for the current display and cleared on close, network
        /// loss and exit, so open() is issued at most once per display.
        /// </summary>
        private bool is_webview_open_ = false;
        

        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            active_object_.SetActive( true );

            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            pvp_main_.popup_mask_.FadeAlphaTo(0.5f);
            scale_anime_.play();
            end_ = false;

            // イベント登録
            pvp_main_.android_back_key.back += Back;

            pvp_main_.event_listener.back += Back;
            pvp_main_.event_listener.rule_detail00 += ToRuleDetail00;
            pvp_main_.event_listener.rule_detail01 += ToRuleDetail01;
            pvp_main_.event_listener.rule_detail02 += ToRuleDetail02;
            pvp_main_.event_listener.rule_detail03 += ToRuleDetail03;
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            active_object_.SetActive( false );
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
            is_webview_open_ = false;

            pvp_main_.event_listener.rule_detail00 -= ToRuleDetail00;
            pvp_main_.event_listener.rule_detail01 -= ToRuleDetail01;
            pvp_main_.event_listener.rule_detail02 -= ToRuleDetail02;
            pvp_main_.event_listener.rule_detail03 -= ToRuleDetail03;
        }

        // 状態の更新時処理
        public override void OnUpdate()
        {
            // While any popup window is active, both the web view handling and the end check are
            // skipped.
            if (GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                return;
            }
            if( pvp_main_.is_display_rule_ )
            {
                // ウェブビュー表示中は、背面操作できないようにする
                back_button_collider_.enabled = false;
                close_button_collider_.enabled = false;
                // Reachability is checked on every frame the view is flagged, so a connection lost
                // while the view is showing also closes it.
                if( Application.internetReachability == NetworkReachability.NotReachable )
                {
                    // 通信できない場合は、ウェブビューを閉じる
                    pvp_main_.webview_control_.forcedClose();
                    pvp_main_.is_display_rule_ = false;
                    is_webview_open_ = false;
                    
                    _openWindow();
                    return;
                }
                else
                {
                    if (!is_webview_open_)
                    {
                        // Opening waits for loading to finish, so the view can stay flagged for
                        // several frames before it appears.
                        if( pvp_main_.webview_control_.is_load_end )
                        {
                            pvp_main_.webview_control_.open();
                            is_webview_open_ = true;
                        }
                    }
                    else
                    {
                        // ルールウェブビューが閉じられたら、背面操作を戻す
                        if( pvp_main_.webview_control_.is_close )
                        {
                            back_button_collider_.enabled = true;
                            close_button_collider_.enabled = true;

                            pvp_main_.is_display_rule_ = false;
                            is_webview_open_ = false;
                        }
                    }
                }
            }
            if (IsEnd())
            {
                Fsm.Event("Back");
            }
        }
        /// <summary>
        /// All four must hold: no web view flagged, mask fade complete, scale animation finished
        /// and end_ set by Back.
        /// </summary>
        private bool IsEnd()
        {
            if( pvp_main_.is_display_rule_ )
            {
                return false;
            }
            
            if (pvp_main_.popup_mask_.is_fadeing)
            {
                return false;
            }

            if (!scale_anime_.isEnd())
            {
                return false;
            }
            
            return end_;
        }

        public void Back()
        {
            // If a popup is open, the first press only closes it, and a second press is needed to
            // leave the rule screen.
            if (GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                pvp_main_.PlaySeSelect();
                GameSystem.instance.popup_window.Close();
                return;
            }

            pvp_main_.PlaySeCancel();

            pvp_main_.popup_mask_.FadeAlphaTo(0.0f);
            scale_anime_.reverse();

            // イベント解除
            pvp_main_.android_back_key.back -= Back;

            // The back handlers are removed here rather than in OnExit, so further presses during
            // the closing animation do nothing.
            pvp_main_.event_listener.back -= Back;

            end_ = true;
        }
        
        // ルール詳細００押下通知
        public void ToRuleDetail00()
        {
            pvp_main_.PlaySeSelect();
            popupDetail( detail_message[0] );
        }
        
        // ルール詳細０１押下通知
        public void ToRuleDetail01()
        {
            pvp_main_.PlaySeSelect();
            popupDetail( detail_message[1] );
        }
        
        // ルール詳細０２押下通知
        public void ToRuleDetail02()
        {
            pvp_main_.PlaySeSelect();
            popupDetail( detail_message[2] );
        }
        
        // ルール詳細０３押下通知
        public void ToRuleDetail03()
        {
            pvp_main_.PlaySeSelect();
            popupDetail( detail_message[3] );
        }
        
        /// <summary>
        /// Every detail popup has one OK button wired to _okCallback, the same handler the
        /// connection failure popup uses.
        /// </summary>
        private void popupDetail(string message)
        {
            var list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            
            list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
            
            GameSystem.instance.popup_window.Open(message, list);
        }

        // サーバー通信失敗メッセージを表示開始
        private void _openWindow()
        {
            // While this popup is shown, the back key is redirected to BackKeyWebview so that it
            // closes the popup and restores the buttons.
            pvp_main_.android_back_key.back -= Back;
            pvp_main_.android_back_key.back += BackKeyWebview;

            string title   = "サーバーとの通信に失敗しました";
            string message = "電波状況を確認の上、再度お試しください。";

            var list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
            GameSystem.instance.popup_window.Open(title, new Color(1.0f, 0.80f, 0.45f), message, list);
        }
        // サーバー通信失敗メッセージのOKボタンを押した
        private void _okCallback(tk2dButton in_source)
        {
            // Removing Back before adding it again leaves one Back subscription whether the OK
            // came from a detail popup, where Back was still subscribed, or from the failure
            // popup, where it was swapped out.
            pvp_main_.android_back_key.back -= BackKeyWebview;
            pvp_main_.android_back_key.back -= Back;
            pvp_main_.android_back_key.back += Back;
            back_button_collider_.enabled = true;
            close_button_collider_.enabled = true;
            
            pvp_main_.playSe("select");
        }
        
        
        /// <summary>
        /// Back key handler used only while the failure popup is open; it unhooks itself and
        /// restores Back so the next press takes the normal path.
        /// </summary>
        private void BackKeyWebview()
        {
            pvp_main_.android_back_key.back -= BackKeyWebview;
            pvp_main_.android_back_key.back += Back;
            
            back_button_collider_.enabled = true;
            close_button_collider_.enabled = true;
            
            pvp_main_.playSe("cancel");
            GameSystem instance = GameSystem.instance;
            instance.popup_window.Close();
        }
    }
}
