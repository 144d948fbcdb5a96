/*
 * Issues and checks one-time email codes for passwordless login. GenerateOtpAsync finds an active
 * WEBKEZELO row by email, applies an hourly limit, stores only a SHA-256 hash of a fresh six-digit
 * code in EmailOtp, queues the plain code in an Email row and has EmailService send it by id.
 * ValidateOtpAsync hashes the submitted code and compares it with the newest usable EmailOtp row
 * for that email, counting failed tries and marking the row used on success. The user it returns
 * is what LoginService.LoginWithOtpAsync signs in.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities.Login;
using Elojegyzes.Data.Entities;
using Elojegyzes.Bll;

namespace Elojegyzes.Bll
{
    public class OtpService(EloDbContext context, EmailService es)
    {
        private readonly EloDbContext _context = context;
        private readonly EmailService es = es;

        public async Task<(bool Success, string Message)> GenerateOtpAsync(string email)
        {
            var user = await _context.WEBKEZELO.FirstOrDefaultAsync(x => x.EMAIL == email && x.ARCHIV != "I");
            if (user == null)
            {
                return (false, "Account not found or not active.");
            }

            // Rate limit: 3 per hour
            var hourAgo = DateTime.UtcNow.AddHours(-1);
            // All rows created in the last hour count, used or not, so the fourth request within
            // an hour is refused.
            var attemptsCount = await _context.EmailOtp
                .CountAsync(x => x.Email == email && x.CreatedAt > hourAgo);

            if (attemptsCount >= 3)
            {
                return (false, "Rate limit exceeded. Please try again later.");
            }

            // The "D6" format left-pads with zeros, for example 4821 becomes "004821", so every
            // code is six characters.
            var code = RandomNumberGenerator.GetInt32(0, 999999).ToString("D6");
            var hash = ComputeSha256Hash(code);

            var otp = new EmailOtp
            {
                Email = email,
                CodeHash = hash,
                Expiration = DateTime.UtcNow.AddMinutes(10),
                CreatedAt = DateTime.UtcNow,
                Attempts = 0,
                IsUsed = false
            };

            // Only the hash is stored; the plain code exists only in the email body.
            _context.EmailOtp.Add(otp);
            
            // Enqueue email
            var mail = new Email
            {
                EmailCim = email,
                Subject = "Your OTP Code",
                Body = $"Your login verification code is: {code}",
                Datum = DateTime.Now,
                Kuldes = "I",
            };
            _context.Email.Add(mail);

            // Both rows are saved in one call before sending, so the Email row exists and its Id
            // is set when MailSendForIdAsync looks it up.
            await _context.SaveChangesAsync();
            await es.MailSendForIdAsync(mail.Id);

            return (true, "OTP sent to your email.");
        }

        public async Task<(bool Success, string Message, WEBKEZELO? User)> ValidateOtpAsync(string email, string code)
        {
            // Only the newest unused, unexpired code counts; an older code sent earlier to the
            // same email is ignored even if still within its ten minutes.
            var otp = await _context.EmailOtp
                .Where(x => x.Email == email && !x.IsUsed && x.Expiration > DateTime.UtcNow)
                .OrderByDescending(x => x.CreatedAt)
                .FirstOrDefaultAsync();

            if (otp == null)
            {
                return (false, "Invalid or expired code.", null);
            }

            // Failed tries are counted per code row: after three wrong entries the row is refused
            // here even for the right code, and a new code must be requested.
            if (otp.Attempts >= 3)
            {
                return (false, "Code invalidated due to too many failed attempts.", null);
            }

            var hash = ComputeSha256Hash(code);
            if (otp.CodeHash == hash)
            {
                // Marking the row used stops the same code from passing a second time.
                otp.IsUsed = true;
                await _context.SaveChangesAsync();

                // The user is read again and may be null if the account was archived meanwhile;
                // LoginWithOtpAsync rejects a null user.
                var user = await _context.WEBKEZELO.FirstOrDefaultAsync(x => x.EMAIL == email && x.ARCHIV != "I");
                return (true, "Success", user);
            }

            // For example, three wrong entries raise Attempts from 0 to 3 and the fourth call
            // stops at the check above.
            otp.Attempts++;
            await _context.SaveChangesAsync();
            return (false, "Invalid code.", null);
        }

        private static string ComputeSha256Hash(string rawData)
        {
            using SHA256 sha256Hash = SHA256.Create();
            byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));
            var builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
