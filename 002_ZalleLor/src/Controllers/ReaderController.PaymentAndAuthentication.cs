/*
 * Serves the reader's class payment page and its postback, along with the session check shared by
 * the reader actions. The GET action loads the reader's classes for ClassId and builds month and
 * year dropdowns. The POST runs ValidateClasssPayment, which appends each failure to pagemessage.
 * On success it saves a ClassPayment and redirects to Dashboard with the model in TempData; on
 * failure it redisplays the form with the posted month and year preselected. UserAuthentication
 * must run first in every action, since it fills the accessAccount field that the actions then
 * read for the user id and access code.
 */
#region USE
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using ZalleLor.Models;
using ZalleLor.Repository;
using ZalleLor.Utilities;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO.Compression;
using System.Transactions;
using System.Security.Authentication;
#endregion


namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        #region CLASSPAYMENT

        public ActionResult ClassPayment(int ClassId = 0)
        {
            ActionResult action = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
            {
                return action;
            }
            // Accounts holding an AccessCode are sent to the publisher's BuildClass page.
            if (string.IsNullOrEmpty(accessAccount.AccessCode) == false)
            {
                return RedirectToAction("BuildClass", "Publisher");
            }

            ReaderModel ReaderModel = new ReaderModel();
            string Type = string.Empty;
            string CopyInfo = string.Empty;

            // GetAllClass fills the classes, publisher, contents, CopyInfo and Type through ref
            // arguments, so those ReaderModel members must be fields, not properties. CopyInfo and
            // Type later feed the menu.
            ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref ReaderModel.ReaderClasses, ref ReaderModel.ReaderPublisher, ref ReaderModel.ReaderContents, ref CopyInfo, ref Type, ClassId);
            // Get MonthsList 
            List<SelectListItem> MonthNames = new List<SelectListItem>();
            // The year 2000 only supplies a date to format. Each entry shows the abbreviated month
            // name and number, e.g. "Mar (3)" in English, with the two-digit value "03".
            for (int i = 1; i <= 12; i++)
            {
                var SelectItems = new SelectListItem();
                DateTime dt = new DateTime(2000, i, 1);
                ListItem Items = new ListItem(dt.ToString("MMM (M)"), dt.ToString("MM"));

                SelectItems.Text = Convert.ToString(Items.Text);
                SelectItems.Value = Convert.ToString(Items.Value);
                MonthNames.Add(SelectItems);
            }
            // Get YearList 
            List<SelectListItem> YearNames = new List<SelectListItem>();
            // Offers twelve expiry years, from the current year to eleven years later.
            for (int i = 0; i <= 11; i++)
            {
                var SelectItems = new SelectListItem();
                string year = (DateTime.Today.Year + i).ToString();
                ListItem Items = new ListItem(year, year);

                SelectItems.Text = Convert.ToString(Items.Text);
                SelectItems.Value = Convert.ToString(Items.Value);
                YearNames.Add(SelectItems);
            }

            ViewData["MonthNames"] = MonthNames;
            ViewData["YearNames"] = YearNames;
            ViewBag.ClassId = ClassId;
            // ClassPay starts with only the ClassId, which the form posts back with the payment.
            ReaderModel.ClassPay = new Models.ClassPayment();
            ReaderModel.ClassPay.ClassId = ClassId;
            ViewBag.IsPublisher = true;
            SetMenuProperties("Dashboard", CopyInfo, Type, "Payment");
            return View(ReaderModel);
        }

        [HttpPost]
        public ActionResult ClassPayment(ReaderModel model, FormCollection collection)
        {
            ActionResult action = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
            {
                return action;
            }
            // Validation messages build up in pagemessage and are shown only when validation
            // fails.
            if (ValidateClasssPayment(model, collection))
            {
                var classPay = new ZalleLor.Models.ClassPayment();

                classPay.ClassId = model.ClassPay.ClassId;
                classPay.CreditCardHolderName = model.ClassPay.CreditCardHolderName;
                classPay.CreditCardNumber = model.ClassPay.CreditCardNumber;
                // The CVV is stored as the value returned by GetMD5HashData rather than as
                // entered; the card number is stored as posted.
                stringCryptography = new StringCryptography();
                classPay.CVVNumber = stringCryptography.GetMD5HashData(model.ClassPay.CVVNumber);
                classPay.PaidDate = DateTime.Now;
                classPay.PaymentStatus = true;
                classPay.ReaderUserId = accessAccount.CurrentUserId;
                string Month = collection.GetValues("Months").GetValue(0).ToString();
                string Year = collection.GetValues("Years").GetValue(0).ToString();
                // A month value such as "03" converts to 3.
                classPay.CardExpiryMonth = Convert.ToInt32(Month);
                classPay.CardExpiryYear = Convert.ToInt32(Year);

                ReaderRepository.InsertClassPaymenet(classPay);
                ReaderRepository.Save();
                model.ValidationMessageType = "success";
                model.ValidationMessage = "Your Payment has been done successfully. You have been subscribed to ";
                // TempData carries the model across the redirect to Dashboard, which receives the
                // paid class as id.
                TempData["ClassPaymentModel"] = model;
                return RedirectToAction("Dashboard", "Reader", new { id = model.ClassPay.ClassId });
            }
            else
            {


                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = "error";
                string Type = string.Empty;
                string CopyInfo = string.Empty;


                // Reloads class data for the posted class, so ClassPay.ClassId must have a value
                // because .Value is read.
                ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref model.ReaderClasses, ref model.ReaderPublisher, ref model.ReaderContents, ref CopyInfo, ref Type, model.ClassPay.ClassId.Value);


                // Get MonthsList 
                List<SelectListItem> MonthNames = new List<SelectListItem>();
                for (int i = 1; i <= 12; i++)
                {
                    var SelectItems = new SelectListItem();
                    DateTime dt = new DateTime(2000, i, 1);
                    ListItem Items = new ListItem(dt.ToString("MMM (M)"), dt.ToString("MM"));

                    SelectItems.Text = Convert.ToString(Items.Text);
                    SelectItems.Value = Convert.ToString(Items.Value);
                    // The posted month is marked Selected so the dropdown keeps the reader's
                    // choice. The year list below does the same.
                    if (collection.GetValues("Months").Count() > 0)
                    {
                        if (!string.IsNullOrEmpty(collection.GetValues("Months").GetValue(0).ToString()))
                        {
                            if (collection.GetValues("Months").GetValue(0).ToString() == SelectItems.Value)
                            {
                                SelectItems.Selected = true;
                            }
                        }
                    }
                    MonthNames.Add(SelectItems);
                }
                // Get YearList 
                List<SelectListItem> YearNames = new List<SelectListItem>();
                for (int i = 0; i <= 11; i++)
                {
                    var SelectItems = new SelectListItem();
                    string year = (DateTime.Today.Year + i).ToString();
                    ListItem Items = new ListItem(year, year);

                    SelectItems.Text = Convert.ToString(Items.Text);
                    SelectItems.Value = Convert.ToString(Items.Value);
                    if (collection.GetValues("Years").Count() > 0)
                    {
                        if (!string.IsNullOrEmpty(collection.GetValues("Years").GetValue(0).ToString()))
                        {
                            if (collection.GetValues("Years").GetValue(0).ToString() == SelectItems.Value)
                            {
                                SelectItems.Selected = true;
                            }
                        }
                    }
                    YearNames.Add(SelectItems);
                }

                ViewData["MonthNames"] = MonthNames;
                ViewData["YearNames"] = YearNames;
                ViewBag.ClassId = model.ClassPay.ClassId;
                ViewBag.IsPublisher = true;
                SetMenuProperties("Dashboard", CopyInfo, Type, "Payment");


                return View(model);
            }

        }

        private bool ValidateClasssPayment(ReaderModel model, FormCollection collection)
        {
            bool isValid = true;
            // Every check appends its own message, so one post can report several failures.
            if (string.IsNullOrEmpty(model.ClassPay.CreditCardHolderName))
            {
                pagemessage += "* Name is required.<br/>";
                isValid = false;
            }
            else
            {
                // A name shorter than 4 characters fails.
                if (model.ClassPay.CreditCardHolderName.Length < 4)
                {
                    pagemessage += "* Name must be greater than 4 Characters.<br/>";
                    isValid = false;
                }
            }
            if (model.ClassPay.CreditCardNumber == null)
            {
                pagemessage += "* Credit Card Number is required.<br/>";
                isValid = false;
            }
            else
            {
                // The card number must be all digits and exactly 16 long. The else-if reports only
                // the first of these two failures.
                bool isNumberValid = true;
                List<char> charArray = model.ClassPay.CreditCardNumber.ToList();
                // char.IsNumber accepts any Unicode numeric character, not only 0 to 9.
                isNumberValid = !charArray.Any(c => !char.IsNumber(c));
                if (isNumberValid == false)
                {
                    pagemessage += "*Credit Card Number must be numbers.<br/>";
                    isValid = false;
                }
                else if (model.ClassPay.CreditCardNumber.ToString().Length != 16)
                {
                    pagemessage += "*Credit Card Number must be 16 digits.<br/>";
                    isValid = false;
                }
            }
            if (string.IsNullOrEmpty(model.ClassPay.CVVNumber))
            {
                pagemessage += "* CVV Number is required.<br/>";
                isValid = false;
            }
            else
            {

                bool isNumberValid = true;
                List<char> charArray = model.ClassPay.CVVNumber.ToList();
                isNumberValid = !charArray.Any(c => !char.IsNumber(c));
                if (isNumberValid == false)
                {
                    pagemessage += "* CVV Number must be numbers.<br/>";
                    isValid = false;
                }

                // Unlike the card number checks, both CVV checks run, so "ab" produces both the
                // digit message and the length message.
                if (model.ClassPay.CVVNumber.Length != 3)
                {
                    pagemessage += "* CVV Number must be 3 digits.<br/>";
                    isValid = false;
                }
            }



            if (collection.GetValues("Months").Count() > 0)
            {
                if (string.IsNullOrEmpty(collection.GetValues("Months").GetValue(0).ToString()))
                {
                    pagemessage += "* Month is required.<br/>";
                    isValid = false;
                }
                else
                {
                    DateTime now = DateTime.Now;

                    // A month fails only when it is earlier than the current month and the chosen
                    // year is the current year. In May, month 02 of the current year fails, while
                    // month 02 of next year passes.
                    if (now.Month > Convert.ToInt32(collection.GetValues("Months").GetValue(0).ToString()))
                    {
                        if (collection.GetValues("Years").Count() > 0)
                        {
                            if (!string.IsNullOrEmpty(collection.GetValues("Years").GetValue(0).ToString()))
                            {
                                if (now.Year == Convert.ToInt32(collection.GetValues("Years").GetValue(0).ToString()))
                                {
                                    pagemessage += "*Month should not be less than the current year.<br/>";
                                    isValid = false;
                                }
                            }
                        }
                    }

                }
            }

            // The year is checked on its own, so an empty year is reported even when the month
            // check passed.
            if (collection.GetValues("Years").Count() > 0)
            {
                if (string.IsNullOrEmpty(collection.GetValues("Years").GetValue(0).ToString()))
                {
                    pagemessage += "* Year is required.<br/>";
                    isValid = false;
                }
            }

            return isValid;
        }

        #endregion

        #region COMMON

        private ActionResult UserAuthentication()
        {
            // returnAction stays null when a session model exists.
            RedirectToRouteResult returnAction = null;
            if (Session["AccessModel"] != null)
            {
                // accessAccount is the controller field that every action reads after this call.
                accessAccount = (AccessModel)Session["AccessModel"];
            }
            else
            {
                returnAction = RedirectToAction("SignIn", "Account");
            }
            // Whenever an AccessModel is present, the user's display name, company logo and names
            // go into ViewBag and null is returned.
            if (accessAccount != null)
            {
                ViewBag.DisplayName = accessAccount.DisplayName;
                ViewBag.CompanyLogo = accessAccount.PublisherCompanyLogo;
                ViewBag.CurrentUser_FirstName = accessAccount.CurrentUser_FirstName;
                ViewBag.CurrentUser_LastName = accessAccount.CurrentUser_LastName;
                ViewBag.PublisherUser_FirstName = accessAccount.PublisherUser_FirstName;
                ViewBag.PublisherUser_LastName = accessAccount.PublisherUser_LastName;
                return null;
            }
            else
            {
                // Without a session model, accessAccount gets a new AccessModel so callers can
                // read CurrentUserId without a null reference. The sign-in redirect is returned
                // for them to pass on.
                accessAccount = new AccessModel();
                return returnAction;
            }
        }

        #endregion
    }
}
