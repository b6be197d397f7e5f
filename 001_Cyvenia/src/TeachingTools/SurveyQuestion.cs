/*
 * Reads five form fields, prints four of them HTML-encoded as an HTML confirmation on standard
 * output, and saves all five as one semicolon-separated line in a new CSV file named after matr.
 * If matr.csv already exists it tries matr_0.csv, matr_1.csv and onward until a name is free. Each
 * candidate path goes through SurveyFilePath, which throws unless it resolves inside the data
 * directory.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;

namespace Cyvenia.TeachingTools
{
    public static class SurveyQuestion
    {
        public static void SurveyQuestionTool(NameValueCollection qscoll)
        {
            string familyName = qscoll.Get("familyName");
            string firstName  = qscoll.Get("firstName");
            string matr       = qscoll.Get("matr");
            string email      = qscoll.Get("email");
            string examName   = qscoll.Get("examName");

            Console.Write("<h1>Your input has been received</h1>\n");

            Console.Write("<pre>\n");
            Console.Write("    Family Name : {0}\n", WebUtility.HtmlEncode(familyName));
            Console.Write("    First Name : {0}\n", WebUtility.HtmlEncode(firstName));
            Console.Write("    Matr.No. : {0}\n", WebUtility.HtmlEncode(matr));
            Console.Write("    Exam : {0}\n", WebUtility.HtmlEncode(examName));
            Console.Write("</pre>\n");
            Console.Write("Thank you for your information!");

            int i = 0;
            string fileN = SurveyFilePath("/srv/www-es/data/SurveyQuestion", matr + ".csv");
            while (File.Exists(fileN))
            {
                fileN = SurveyFilePath("/srv/www-es/data/SurveyQuestion", matr + "_" + i.ToString(CultureInfo.InvariantCulture) + ".csv");
                // checked makes the counter throw OverflowException instead of wrapping to a
                // negative suffix.
                i = checked(i + 1);
            }

            StreamWriter s = new StreamWriter(fileN);
            s.Write("{0} ; {1} ; {2} ; {3} ; {4} ;\n", familyName, firstName, matr, email, examName);
            s.Close();
        }

        private static string SurveyFilePath(string baseDir, string fileName)
        {
            // The trailing separator means a sibling such as SurveyQuestion2 fails the prefix test
            // below.
            string baseFull = Path.GetFullPath(baseDir + Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(Path.Combine(baseFull, fileName));
            // Rejects names resolving outside the base, such as "../x.csv", or onto the base
            // itself.
            if (!full.StartsWith(baseFull, StringComparison.Ordinal) || full.Length == baseFull.Length)
            {
                throw new ArgumentException("Invalid matriculation number.", nameof(fileName));
            }
            return full;
        }
    }
}
