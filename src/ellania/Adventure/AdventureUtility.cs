/*
 * Turns an animation frame count into colours and offsets for adventure effects. Fades and slides
 * run over a 10-frame span, while the shake and rolling offsets flip direction frame by frame and
 * shrink linearly to zero. The public static fields are shared settings, so changing one alters
 * the result for every caller.
 */
using UnityEngine;

namespace ellania.Adventure
{
    /**
    * @class AdventureUtility.cs
    * @brief AdventureProject上で使われるユーティリティ関数
    */
    public static class AdventureUtility
    {
        public static float adventure_step_vec_x_ = 60.0f;
        public static float adventure_step_vec_y_ = 60.0f;
        /// <summary>
        /// getColor, getPosition and getPositionY clamp the frame to 0..10. Frame 5 gives alpha 0.5
        /// and an offset of 60 - 0.5 * 60 = 30; frame 10 gives alpha 1 and offset 0, ending at the
        /// resting place.
        /// </summary>
        public static float adventure_animation_frame_max_ = 10.0f;
        public static float adventure_animation_speed = 2.0f;
        public static float adventure_move_speed = 10.0f;

        /**
        * @brief フレーム変数からColor値をゲット
        */
        public static Color getColor(float in_frame)
        {
            //設定されたフレーム数値に値を制限
            in_frame = Mathf.Clamp(in_frame, 0, adventure_animation_frame_max_);
            //Colorを返す
            return new Color(1.0f, 1.0f, 1.0f, in_frame / adventure_animation_frame_max_);
        }

        /**
        * @brief フレーム変数からPosition値をゲット
        */
        public static Vector3 getPosition(float in_frame)
        {
            //設定されたフレーム数値に値を制限
            in_frame = Mathf.Clamp(in_frame, 0, adventure_animation_frame_max_);
            //posxを返す
            return new Vector3(adventure_step_vec_x_ - ((in_frame / adventure_animation_frame_max_) * adventure_step_vec_x_), 0, 0);
        }

        /**
        * @brief フレーム変数からPosition値をゲット
        */
        public static Vector3 getPositionY(float in_frame)
        {
            //設定されたフレーム数値に値を制限
            in_frame = Mathf.Clamp(in_frame, 0, adventure_animation_frame_max_);
            //posyを返す
            return new Vector3(0, adventure_step_vec_y_ - ((in_frame / adventure_animation_frame_max_) * adventure_step_vec_y_), 0);
        }

        /// <summary>
        /// Length of a shake in frames. getShake clamps its frame to 0..30 and scales by (30 -
        /// frame) / 30, so frame 30 or later gives no offset.
        /// </summary>
        public static float adventure_shake_frame_max_ = 30.0f;
        /**
        * @brief フレーム変数から震える値をゲット
        */
        public static Vector3 getShake(int in_frame, int in_size)
        {
            Vector3 Shake = Vector3.zero;
            //設定されたフレーム数値に値を制限
            in_frame = Mathf.Clamp(in_frame, 0, (int)adventure_shake_frame_max_);
            // The frame modulo 4 picks the y direction in the pattern up, down, down, up.
            int temp_frame = in_frame % 4;
            switch (temp_frame)
            {
                case 0: Shake = new Vector3(0,	 1, 0);
                    break;
                case 1: Shake = new Vector3(0, -1, 0);
                    break;
                case 2: Shake = new Vector3(0, -1, 0);
                    break;
                case 3: Shake = new Vector3(0, 1, 0);
                    break;
            }
            Shake *= in_size;
            // Example: frame 6 with size 4 picks case 2, giving -1 * 4 * (24 / 30) = -3.2 in y.
            Shake *= (adventure_shake_frame_max_ - in_frame) / adventure_shake_frame_max_;
            return Shake;
        }

        public static Vector3 getRolling(float in_max_frame, int in_frame, int in_size)
        {
            Vector3 Shake = Vector3.zero;
            //設定されたフレーム数値に値を制限
            in_frame = Mathf.Clamp(in_frame, 0, (int)in_max_frame);
            // x alternates between +1 and -1 each frame while z stays at 1.
            int temp_frame = in_frame % 4;
            switch (temp_frame)
            {
                case 0: Shake = new Vector3(1, 0, 1);
                    break;
                case 1: Shake = new Vector3(-1, 0, 1);
                    break;
                case 2: Shake = new Vector3(1, 0, 1);
                    break;
                case 3: Shake = new Vector3(-1, 0, 1);
                    break;
            }
            Shake *= in_size;
            // Example: max 20, frame 5, size 2 picks case 1, giving (-2, 0, 2) * 0.75 = (-1.5, 0,
            // 1.5). The frame is clamped to the caller's max, not to the shared shake length.
            Shake *= (in_max_frame - in_frame) / in_max_frame;
            return Shake;
        }
    }
}
