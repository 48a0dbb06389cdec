/*
 * Holds one reader's payment for a class, with card details and paid date; every field except the
 * key can be left null.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace ZalleLor.Models
{
    public class ClassPayment
    {
        [Key]
        public int ClassPaymentId { get; set; }
        public Nullable<int> ClassId { get; set; }
        public Nullable<int> ReaderUserId { get; set; }
        public Nullable<System.DateTime> PaidDate { get; set; }
        public string CreditCardHolderName { get; set; }
        public string CreditCardNumber { get; set; }
        public string CVVNumber { get; set; }
        /// <summary>
        /// Card expiry month and year are stored as separate integers, and nothing here checks
        /// their range.
        /// </summary>
        public Nullable<int> CardExpiryMonth { get; set; }
        public Nullable<int> CardExpiryYear { get; set; }
        public Nullable<bool> PaymentStatus { get; set; }
    }
}
