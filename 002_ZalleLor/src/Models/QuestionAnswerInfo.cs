/*
 * Holds one given answer, with nullable links to its question and quiz report and an optional
 * correctness flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalleLor.Models

{
    public class QuestionAnswerInfo
    {
        [Key]
        public int QuestionAnswerInfoId { get; set; }
        public int? QuestionId { get; set; }
        public string Answer { get; set; }
        public int? QuizReportId { get; set; }
        public Boolean? IsCorrectAnswer { get; set; }
    }
}
