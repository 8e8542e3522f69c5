/*
 * Turns lobby request errors into translated text for display, and builds a multi-line diagnostic
 * report from an exception and its inner exceptions. FormatMessage reads the last error code and
 * details from a request handle. Known codes map to fixed translation ids, and other codes derive
 * a translation key from the code's name. GetExceptionInfoString starts with system information.
 * Then, for each exception in the chain, it appends the common fields, the type-specific fields
 * from GetSpecificExceptionInfo, any Data entries and the stack trace.
 */
using System;
using System.Windows.Media.Animation;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using System.ComponentModel;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.IO;
using System.Collections;

namespace TORRILOR.Util
{
    public static class ErrorFormatUtil
    {
        public static TranslatedText FormatMessage(LobbyRequestHandle handle)
        {
            return FormatMessage(handle.LastErrorCode, handle.LastErrorDetails);
        }

        private static TranslatedText FormatMessage(LobbyErrorCode err, string errorDetails)
        {
            // Empty yields the empty-string translation, so a request with no recorded error shows
            // empty text rather than a generic error message.
            if (err == LobbyErrorCode.Empty)
                return new TranslatedText(TranslationId.EmptyString);

            switch (err)
            {
                case LobbyErrorCode.ErrLoginBlocked:
                    return new TranslatedText(TranslationId.LobbyError_MachineBlocked);
                case LobbyErrorCode.ErrLoginTooManyAttempts:
                    return new TranslatedText(TranslationId.LobbyError_TooManyLoginAttempts);
                // These failed-login and not-found codes share one message, so the text does not
                // tell whether the name, the email or the password was wrong.
                case LobbyErrorCode.ErrLoginFailed:
                case LobbyErrorCode.ErrNickNameNotFound:
                case LobbyErrorCode.ErrReferEmailNotFound:
                case LobbyErrorCode.ErrEmailNotFound:
                    return new TranslatedText(TranslationId.LobbyError_InvalidLoginNamePassword);
                case LobbyErrorCode.ErrDuplicateEmail:
                    return new TranslatedText(TranslationId.LobbyError_AccountAlreadyExists);
                case LobbyErrorCode.ErrMachineIDBlocked:
                    return new TranslatedText(TranslationId.LobbyError_MachineBlocked);
                case LobbyErrorCode.ErrRestrictedCountry:
                    return new TranslatedText(TranslationId.LobbyError_YourNewAccountCannotBeCreated);
                case LobbyErrorCode.ErrTournamentPlayRestrictions:
                    return new TranslatedText(TranslationId.Lobby_Error_TournamentPlayRestrictions);
                case LobbyErrorCode.ErrBankrollProtectionFailure:
                    return new TranslatedText(TranslationId.Lobby_Error_TournamentBankrollProtection);
                case LobbyErrorCode.ErrForcedBankrollProtectionFailure:
                    return new TranslatedText(TranslationId.Lobby_Error_TournamentForcedBankrollProtection);
                default:
                    // Unlisted codes build a key from the enum member name: a member named
                    // ErrSample becomes Sample and then LobbyError_Sample, while a name without
                    // the Err prefix is kept whole.
                    var key = err.ToString();
                    key = key.StartsWith("Err") ? key.Substring(3) : key;

                    key = "LobbyError_" + key;
                    var translated = Translator.Translate(key);
                    // A translation equal to its key is treated as missing; then the error details
                    // from the handle are shown when they are not blank, and otherwise the raw key
                    // itself.
                    return TranslatedText.FromString(translated == key
                        ? (string.IsNullOrWhiteSpace(errorDetails) ? key : errorDetails)
                        : translated);
            }
        }

        public static string GetExceptionInfoString(Exception ex)
        {
            var info = new StringBuilder();

            // Any exception thrown while building the report is caught, and whatever text was
            // appended up to that point is returned instead of propagating.
            try
            {
                info.Append("\r\n\r\n" + PlatformUtil.GetSystemInfoString(false));
                info.Append(string.Format("Exception Info:\r\n----------------"));

                // Walks from the outermost exception inward through InnerException, so the first
                // block describes the exception passed in and each later block describes its
                // cause.
                while (ex != null)
                {
                    info.AppendFormat("\r\n   Date: {0}", DateTime.Now);
                    info.AppendFormat("\r\n   Type: {0}", ex.GetType());
                    info.AppendFormat("\r\n   Message: {0}", ex.Message);
                    info.AppendFormat("\r\n   Source: {0}", ex.Source);
                    info.AppendFormat("\r\n   Target: {0}", ex.TargetSite);
                    GetSpecificExceptionInfo(info, ex);
                    // Data entries are listed only when the dictionary has any, one line each in
                    // the form key = value.
                    if (ex.Data != null && ex.Data.Count > 0)
                    {
                        info.AppendFormat("\r\n   Extra Data:\r\n");
                        foreach (DictionaryEntry item in ex.Data)
                        {
                            info.AppendFormat("\r\n     - {0} = {1}", item.Key, item.Value);
                        }
                    }

                    info.Append("\r\n\r\nStack Trace:\r\n");
                    info.AppendFormat("-------------\r\n{0}\r\n\r\n", ex.StackTrace);

                    ex = ex.InnerException;
                }

                return info.ToString();
            }
            catch
            {
                return info.ToString();
            }
        }

        private static void GetSpecificExceptionInfo(StringBuilder info, Exception ex)
        {
            // The checks are independent rather than exclusive, so an ArgumentOutOfRangeException,
            // being an ArgumentException too, gets both the Param Name and the Actual Value lines.
            if (ex is AnimationException)
            {
                info.AppendFormat("\r\n   Target: {0}", ((AnimationException)ex).Target);
                info.AppendFormat("\r\n   Property: {0}", ((AnimationException)ex).Property);
            }

            if (ex is ArgumentException)
                info.AppendFormat("\r\n   Param Name: {0}", ((ArgumentException)ex).ParamName);

            if (ex is ArgumentOutOfRangeException)
                info.AppendFormat("\r\n   Actual Value: {0}", ((ArgumentOutOfRangeException)ex).ActualValue);

            if (ex is FileFormatException)
                info.AppendFormat("\r\n   Source Uri: {0}", ((FileFormatException)ex).SourceUri);

            if (ex is SocketException)
                info.AppendFormat("\r\n   Socket Error Code: {0}", ((SocketException)ex).SocketErrorCode);

            if (ex is Win32Exception)
                info.AppendFormat("\r\n   Native Error Code: {0}", ((Win32Exception)ex).NativeErrorCode);
        }
    }
}
