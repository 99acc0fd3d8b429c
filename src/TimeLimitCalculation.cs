/*
 * Turns times measured from the Unix epoch (1970-01-01 UTC) into countdown parts, "time ago" text,
 * remaining-duration text and a local date string. The countdown and limit methods take seconds
 * since the epoch, getLimitDateTime takes milliseconds since the epoch, and getLastLoginText takes
 * an elapsed duration in milliseconds rather than a timestamp. getTimeLimit depends on
 * _calculationTimeLimit assigning the date_type_ field as a side effect before the unit text is
 * looked up, so each instance keeps state between calls. Unit text comes from date_type_text,
 * indexed by the DateType value.
 */
using UnityEngine;
using System;

/// <summary>
/// 日数などを取得するためのクラス
/// </summary>
public class TimeLimitCalculation
{
    /// <summary>
    /// 日付単位
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// The enum's order must match date_type_text, because getTimeLimit indexes that array with
        /// (int)date_type_: Month is 0 and maps to "ヶ月", and TimeOver is 6 and maps to "期限切れ".
        /// </summary>
        Month,
        Days,
        Hours,
        Minutes,
        Seconds,
        Unlimited,
        TimeOver,
    };

    /// <summary>
    /// 日付単位をプロパティで取得
    /// </summary>
    public DateType date_type
    {
        get { return this.date_type_; }
    }

    /// <summary>
    /// プロパティ
    /// </summary>
    public DateTime utc_time_default { get { return utc_time_default_; } }

    /// <summary>
    /// 期限切れの残り時間を取得するための基準日
    /// 終了時もこの時点から秒数だけ加算する。
    /// </summary>
    private static readonly DateTime utc_time_default_ = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Public and writable, but _calculationTimeLimit overwrites it on every getTimeLimit call.
    /// </summary>
    public DateType date_type_;

    /// <summary>
    /// カウントダウン時間を取得する（秒数をいくらか入れれば、その秒数の最大値から計算しなおし返却する）
    /// 10時間 = 10
    /// 60時間 = 0
    /// ex) 9日→2日（36時間） = 36
    /// 　　  or
    /// 　　 9日→0時間（216時間） = 216
    /// 　　
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="in_range_minite">分の補正値</param>
    /// <param name="out_minites">分</param>
    /// <param name="out_seconds">秒</param>
    public void getTimeCountDown(long in_end_time, int in_range_minite, out int out_minites, out int out_seconds)
    {
        _calculationTimeCountDown(in_end_time, in_range_minite, out out_minites, out out_seconds);
    }

    /// <summary>
    /// カウント
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="out_hour">時間</param>
    /// <param name="out_minites">分</param>
    /// <param name="out_seconds">秒</param>
    public void getTimeCountDown(long in_end_time, out int out_hour, out int out_minites, out int out_seconds)
    {
        _calculationTimeCountDown(in_end_time, out out_hour, out out_minites, out out_seconds);
    }

    /// <summary>
    /// カウント
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="out_hour">時間</param>
    /// <param name="out_minites">分</param>
    /// <param name="out_seconds">秒</param>
    /// <param name="out_milliseconds">ミリ秒</param>
    public void getTimeCountDown(long in_end_time, out int out_hour, out int out_minites, out int out_seconds, out int out_milliseconds)
    {
        _calculationTimeCountDown(in_end_time, out out_hour, out out_minites, out out_seconds, out out_milliseconds);
    }

    /// <summary>
    /// 最終ログイン日時を取得
    /// </summary>
    /// <param name="in_last_login_time">最終ログイン日時</param>
    public string getLastLoginText(long in_last_login_time)
    {
        return _calculationLastLoginTime(in_last_login_time);
    }

    /// <summary>
    /// 残りの有効期間を取得
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    public string getTimeLimit(long in_end_time)
    {
        // The number is computed first so that date_type_ is current. For Unlimited or TimeOver
        // the number is dropped and only the word is returned; otherwise the number is followed by
        // the unit, for example 3 with Days gives "3日".
        string text = string.Empty;
        text += string.Empty + _calculationTimeLimit(in_end_time);

        // いずれかの単位に判定
        if ((date_type == DateType.Unlimited) || (date_type == DateType.TimeOver))
        {
            text = date_type_text[(int)date_type_];
        }
        else
        {
            text += date_type_text[(int)date_type_];
        }

        return text;
    }

    /// <summary>
    /// 時間の文字列を取得する
    /// </summary>
    /// <returns>The limit date time.</returns>
    /// <param name="in_limit_date_time">In limit date time.</param>
    public string getLimitDateTime(long in_limit_date_time)
    {
        return _calculationLimitDateTime(in_limit_date_time);
    }



    /// <summary>
    /// カウントダウンの要の計算処理
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="in_range_minite">分の補正値</param>
    /// <param name="out_minutes">分</param>
    /// <param name="out_seconds">秒</param>
    private void _calculationTimeCountDown(long in_end_time, int in_range_minite, out int out_minutes, out int out_seconds)
    {
        // The seconds-since-epoch value becomes a UTC DateTime and is compared with UtcNow, so the
        // device time zone does not affect the result.
        DateTime end_date_time = utc_time_default.AddSeconds(in_end_time);
        TimeSpan diff_count = end_date_time.Subtract(DateTime.UtcNow);

        // 経過していたらreturn
        if (diff_count.TotalSeconds < 0)
        {
            out_minutes = 0;
            out_seconds = 0;
            return;
        }

        // Minutes is only the 0..59 part, so whole hours are dropped before the modulo. Example:
        // 1h 25m 10s left with in_range_minite 10 gives 5 minutes and 10 seconds. A value of 0
        // throws DivideByZeroException.
        out_minutes = diff_count.Minutes % in_range_minite;
        out_seconds = diff_count.Seconds;
    }

    /// <summary>
    /// カウントダウンの要の計算処理
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="out_hour">時間</param>
    /// <param name="out_minites">分</param>
    /// <param name="out_seconds">秒</param>
    private void _calculationTimeCountDown(long in_end_time, out int out_hour, out int out_minutes, out int out_seconds)
    {
        DateTime end_date_time = utc_time_default.AddSeconds(in_end_time);
        TimeSpan diff_count = end_date_time.Subtract(DateTime.UtcNow);

        // 経過していたらreturn
        if (diff_count.TotalSeconds < 0)
        {
            out_hour = 0;
            out_minutes = 0;
            out_seconds = 0;
            return;
        }

        // TotalHours includes any whole days. For example, 26h 5m shows
        // as 26:05:xx.
        out_hour = (int)diff_count.TotalHours;
        out_minutes = diff_count.Minutes;
        out_seconds = diff_count.Seconds;
    }

    /// <summary>
    /// カウントダウンの要の計算処理
    /// </summary>
    /// <param name="in_end_time">終了時間</param>
    /// <param name="out_hour">時間</param>
    /// <param name="out_minites">分</param>
    /// <param name="out_seconds">秒</param>
    /// <param name="out_milliseconds">ミリ秒</param>
    private void _calculationTimeCountDown(long in_end_time, out int out_hour, out int out_minutes, out int out_seconds, out int out_milliseconds)
    {
        DateTime end_date_time = utc_time_default.AddSeconds(in_end_time);
        TimeSpan diff_count = end_date_time.Subtract(DateTime.UtcNow);

        // 経過していたらreturn
        if (diff_count.TotalSeconds < 0)
        {
            out_hour = 0;
            out_minutes = 0;
            out_seconds = 0;
            out_milliseconds = 0;
            return;
        }

        // Same as the three-output version, plus the 0..999 millisecond part; hours again include
        // whole days through TotalHours.
        out_hour = (int)diff_count.TotalHours;
        out_minutes = diff_count.Minutes;
        out_seconds = diff_count.Seconds;
        out_milliseconds = diff_count.Milliseconds;
    }

    /// <summary>
    /// ログインの計算処理
    /// </summary>
    /// <param name="in_last_login_time">最終ログイン時間</param>
    /// <returns>文字列で結果を取得</returns>
    private string _calculationLastLoginTime(long in_last_login_time)
    {
        string text = string.Empty;
        // Subtracting the argument from now and then subtracting that back from a second UtcNow
        // reading gives roughly the argument itself as a TimeSpan.
        DateTime old_date_time = DateTime.UtcNow.AddMilliseconds(-in_last_login_time);
        TimeSpan diff_count = DateTime.UtcNow.Subtract(old_date_time);

        // いずれかに当てはまるかを判定する。
        if (diff_count.TotalDays >= 1.0)
        {
            // The largest unit that reaches 1 wins, and the value is truncated: 90 minutes gives
            // "1時間前", 47 hours gives "1日前", and anything under 60 seconds gives "1分以内".
            text = string.Empty + (int)diff_count.TotalDays + "日前";
        }
        else if (diff_count.TotalHours >= 1.0)
        {
            text = string.Empty + (int)diff_count.TotalHours + "時間前";
        }
        else if (diff_count.TotalMinutes >= 1.0)
        {
            text = string.Empty + (int)diff_count.TotalMinutes + "分前";
        }
        else
        {
            text = "1分以内";
        }

        return text;
    }

    /// <summary>
    /// 有効期限を計算する
    /// </summary>
    /// <param name="in_end_limit_time">有効期限</param>
    /// <returns></returns>
    private int _calculationTimeLimit(long in_end_limit_time)
    {
        // 返却用の値
        int return_date = 0;

        // 日付情報を取得
        DateTime limit_date = utc_time_default_.AddSeconds(in_end_limit_time);
        // TimeSpan's Days, Hours, Minutes and Seconds are components, not totals. Because each
        // branch below runs only when every larger component is 0, the component equals the total
        // for that unit.
        TimeSpan diff_count = limit_date.Subtract(DateTime.UtcNow);

        // 減算用の日和
        int days_in_month = _daysInMonth(limit_date);

        // A month is the length of the limit date's own month. Example: a limit in a 28-day
        // February with 30 days left gives Month with 30 / 28 = 1. When the limit has passed,
        // every component is 0 or negative, so the result is TimeOver with 0.
        if (diff_count.Days >= days_in_month)
        {
            date_type_ = DateType.Month;
            return_date = diff_count.Days / days_in_month;
        }
        else if (diff_count.Days >= 1)
        {
            date_type_ = DateType.Days;
            return_date = diff_count.Days;
        }
        else if (diff_count.Hours >= 1)
        {
            date_type_ = DateType.Hours;
            return_date = diff_count.Hours;
        }
        else if (diff_count.Minutes >= 1)
        {
            date_type_ = DateType.Minutes;
            return_date = diff_count.Minutes;
        }
        else if (diff_count.Seconds >= 1)
        {
            date_type_ = DateType.Seconds;
            return_date = diff_count.Seconds;
        }
        else
        {
            // 単位を渡す
            date_type_ = DateType.TimeOver;
        }

        // 有効期間の残り日数
        return return_date;
    }

    /// <summary>
    /// ミリ秒の値から日付を求める。
    /// </summary>
    /// <param name="in_limit_date_time">指定したい日付</param>
    /// <returns>文字列日付4桁の年：月：日：時間：分に合わせた文字列</returns>
    private string _calculationLimitDateTime(long in_limit_date_time)
    {
        // Unlike the other methods this input is in milliseconds, and the result is converted to
        // the device's local time zone.
        DateTime date_time = utc_time_default_.AddMilliseconds(in_limit_date_time);
        DateTime limit_date_time = date_time.ToLocalTime();

        string text = string.Empty;

        // The year is not padded, and month, day, hour and minute are zero-padded to two digits.
        // There is no separator between "日" and the hour, so the pattern is year年MM月dd日HH:mm.
        text += string.Empty + limit_date_time.Year + "年";
        text += limit_date_time.Month.ToString("D2") + "月";
        text += limit_date_time.Day.ToString("D2") + "日";
        text += limit_date_time.Hour.ToString("D2") + ":";
        text += limit_date_time.Minute.ToString("D2");

        return text;
    }

    /// <summary>
    /// 指定した日付の月の日数を取得する
    /// </summary>
    /// <param name="date_time">日付情報</param>
    /// <returns></returns>
    private int _daysInMonth(DateTime date_time)
    {
		// DaysInMonth takes leap years into account, so February gives 28 or 29.
		return System.DateTime.DaysInMonth(date_time.Year, date_time.Month);
    }

    /// <summary>
    /// 日付単位ごとの表示文字列
    /// </summary>
    private string[] date_type_text = new string[] { "ヶ月", "日", "時間", "分", "秒", "無期限", "期限切れ" };
}
