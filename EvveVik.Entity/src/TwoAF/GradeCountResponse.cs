/*
 * A two-factor code request with an id and timestamp, and the verify result with status, message
 * and flags for a valid code, expired time and exceeded attempts.
 */
using System;

namespace EvveVik.Entity.TwoAF
{
    public class TwoAFCodeRequest
    {
        public string TwoFactorId { get; set; }

        public DateTime TimeStamp { get; set; }
    }

    public class VerifyCodeResponse
    {
        public string TwoFactorId { get; set; }

        public bool Status { get; set; }

        public string Message { get; set; }

        public bool IsValidCode { get; set; }

        public bool TimeExpired { get; set; }

        public bool AttemptsExceeded { get; set; }
    }
}
