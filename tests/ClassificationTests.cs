/*
 * Checks JudgeMetabo and JudgeHgClass of HcHgClassification against one baseline examinee,
 * changing one input at a time so each assertion shows which value moved the result. Both return 1
 * to 4, and 4 appears in the cases below where a needed input is empty or zero.
 */
using generateHcCC;
using Xunit;

namespace generateHcCC.Tests
{
    public class ClassificationTests
    {
        // A man of the given age with a 92 cm waist, BMI 26, and no criterion hit.
        static HcHgClassification Examinee(int age)
        {
            HcHgClassification hg = new HcHgClassification();
            hg.setSexAge("1", age);
            hg.setFat(0, 92, 0, 0, 26);
            hg.setBP(120, 0, 0, 70, 0, 0);
            hg.setQAnswer("2", "2", "2", "2");
            hg.setLabo(90, 0, 100, 60);
            return hg;
        }

        [Fact]
        public void JudgeMetabo_CountsTheCriteria()
        {
            // The baseline meets the waist limit with no other hit and scores 1; a third lab value
            // of 200 adds one hit for 2, and a fourth blood pressure value of 90 a second hit for
            // 3.
            HcHgClassification hg = Examinee(50);
            Assert.Equal(1, hg.JudgeMetabo());
            hg.setLabo(90, 0, 200, 60);
            Assert.Equal(2, hg.JudgeMetabo());
            hg.setBP(120, 0, 0, 90, 0, 0);
            Assert.Equal(3, hg.JudgeMetabo());
        }

        [Fact]
        public void JudgeMetabo_WaistByVisceralFatAndSex()
        {
            HcHgClassification hg = Examinee(50);
            // An 87 cm waist passes for a man but not for a woman; once the first setFat argument
            // is nonzero it decides instead of the waist, 100 passing and 99 failing even with a
            // 120 cm waist.
            hg.setLabo(120, 0, 200, 60);
            hg.setFat(0, 87, 0, 0, 26);
            Assert.Equal(3, hg.JudgeMetabo());
            hg.setSexAge("2", 50);
            Assert.Equal(1, hg.JudgeMetabo());
            hg.setFat(100, 87, 0, 0, 26);
            Assert.Equal(3, hg.JudgeMetabo());
            hg.setFat(99, 120, 0, 0, 26);
            Assert.Equal(1, hg.JudgeMetabo());
        }

        [Fact]
        public void JudgeMetabo_MissingDataCannotBeJudged()
        {
            HcHgClassification hg = Examinee(50);
            hg.setSexAge("", 50);
            Assert.Equal(4, hg.JudgeMetabo());

            hg = Examinee(50);
            hg.setFat(0, 0, 0, 0, 26);
            Assert.Equal(4, hg.JudgeMetabo());

            hg = Examinee(50);
            hg.setLabo(0, 0, 200, 60);
            hg.setQAnswer("2", "", "2", "2");
            Assert.Equal(4, hg.JudgeMetabo());
            // A first blood pressure value of 140 adds a second hit, and the result becomes 3
            // although the first lab value and second answer are still missing.
            hg.setBP(140, 0, 0, 70, 0, 0);
            Assert.Equal(3, hg.JudgeMetabo());

            hg = Examinee(50);
            hg.setLabo(90, 0, 100, 0);
            Assert.Equal(4, hg.JudgeMetabo());
        }

        [Fact]
        public void JudgeHgClass_WaistGroupByHitsSmokingAndAge()
        {
            // Waist group: no hit gives 3, one hit 2, and a fourth answer of 1 on top gives 1; an
            // empty fourth answer or a zero fourth lab value gives 4.
            HcHgClassification hg = Examinee(50);
            Assert.Equal(3, hg.JudgeHgClass());
            hg.setLabo(90, 0, 200, 60);
            Assert.Equal(2, hg.JudgeHgClass());
            hg.setQAnswer("2", "2", "2", "1");
            Assert.Equal(1, hg.JudgeHgClass());
            hg.setQAnswer("2", "2", "2", "");
            Assert.Equal(4, hg.JudgeHgClass());
            hg.setQAnswer("2", "2", "2", "2");
            hg.setLabo(90, 0, 100, 0);
            Assert.Equal(4, hg.JudgeHgClass());

            // Two hits at age 70 give 2, and the same data at age 80 give 3.
            hg = Examinee(70);
            hg.setLabo(105, 0, 200, 60);
            Assert.Equal(2, hg.JudgeHgClass());
            hg.setSexAge("1", 80);
            Assert.Equal(3, hg.JudgeHgClass());
        }

        [Fact]
        public void JudgeHgClass_BmiGroupNeedsMoreHits()
        {
            // With an 80 cm waist the BMI decides: at 24 two hits still give 3, a zero BMI gives
            // 4, and at 26 the same hits give 2, or 1 with the fourth answer 1.
            HcHgClassification hg = Examinee(50);
            hg.setFat(0, 80, 0, 0, 24);
            hg.setLabo(120, 0, 200, 60);
            Assert.Equal(3, hg.JudgeHgClass());

            hg.setFat(0, 80, 0, 0, 0);
            Assert.Equal(4, hg.JudgeHgClass());

            hg.setFat(0, 80, 0, 0, 26);
            Assert.Equal(2, hg.JudgeHgClass());
            hg.setQAnswer("2", "2", "2", "1");
            Assert.Equal(1, hg.JudgeHgClass());
            hg.setSexAge("1", 0);
            Assert.Equal(4, hg.JudgeHgClass());

            // At age 68 three hits in the BMI group give 2.
            hg = Examinee(68);
            hg.setFat(0, 80, 0, 0, 26);
            hg.setLabo(120, 0, 200, 60);
            hg.setBP(140, 0, 0, 70, 0, 0);
            Assert.Equal(2, hg.JudgeHgClass());
        }
    }
}
