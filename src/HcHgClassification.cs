/*
 * Classifies one examinee into result codes 1 to 4 from stored body, blood pressure, lab and
 * questionnaire values; 4 means the data are not enough to judge. Callers fill the fields through
 * the set methods, in any order, and then call JudgeMetabo or JudgeHgClass. A zero number or an
 * empty string counts as not measured or not answered. Each judge first sets a flag from visceral
 * fat area or waist. It then counts how many of the lipid, blood pressure and glucose criteria are
 * met, and maps that count to a code; JudgeHgClass also uses age and smoking.
 */
namespace generateHcCC
{
    public class HcHgClassification
    {
        private float _fukui_1;
        private float _fukui_2;
        private float _fukui_3;
        private float _vfa;
        private float _bmi;
        private int _otherSbp;
        private int _sbp_1;
        private int _sbp_2;
        private int _otherDbp;
        private int _dbp_1;
        private int _dbp_2;
        private string _bpDrug;
        private string _bsDrug;
        private string _chDrug;
        private string _smoking;
        private int _fbs;
        private float _hba1c;
        private int _tg;
        private int _hdl;
        private string _sex;
        private int _age;

        /// <summary>
        /// Every value starts at zero or empty, which the judges read as missing; _hba1c and _age
        /// are not set here but still default to zero.
        /// </summary>
        public HcHgClassification()
        {
            _fukui_1 = 0;
            _fukui_2 = 0;
            _fukui_3 = 0;
            _vfa = 0;
            _bmi = 0;
            _otherSbp = 0;
            _sbp_1 = 0;
            _sbp_2 = 0;
            _otherDbp = 0;
            _dbp_1 = 0;
            _dbp_2 = 0;
            _bpDrug = "";
            _bsDrug = "";
            _chDrug = "";
            _smoking = "";
            _fbs = 0;
            _tg = 0;
            _hdl = 0;
            _sex = "";
        }
        /// <summary>
        /// When _vfa is not positive, the judges accept only "1" and "2" for _sex; any other value,
        /// including empty, makes them return 4.
        /// </summary>
        public void setSexAge(string sex, int age)
        {
            _sex = sex;
            _age = age;
        }
        public void setFat(float vfa, float fukui_1, float fukui_2, float fukui_3, float bmi)
        {
            _vfa = vfa;
            _fukui_1 = fukui_1;
            _fukui_2 = fukui_2;
            _fukui_3 = fukui_3;
            _bmi = bmi;
        }

        public void setBP(int sbp_1, int sbp_2, int otherSbp, int dbp_1, int dbp_2, int otherDbp)
        {
            _sbp_1 = sbp_1;
            _sbp_2 = sbp_2;
            _otherSbp = otherSbp;
            _dbp_1 = dbp_1;
            _dbp_2 = dbp_2;
            _otherDbp = otherDbp;
        }

        /// <summary>
        /// An answer meets its criterion only when it equals "1" and counts as unanswered only when
        /// empty; any other string is an answered value that does not meet it.
        /// </summary>
        public void setQAnswer(string bpDrug, string bsDrug, string chDrug, string smoking)
        {
            _bpDrug = bpDrug;
            _bsDrug = bsDrug;
            _chDrug = chDrug;
            _smoking = smoking;
        }

        /// <summary>
        /// Zero means not measured; a positive _fbs makes both judges ignore _hba1c.
        /// </summary>
        public void setLabo(int fbs, float hba1c, int tg, int hdl)
        {
            _fbs = fbs;
            _hba1c = hba1c;
            _tg = tg;
            _hdl = hdl;
        }

        // メタボリッククライテリアを判定する（判定不能時は4を返す)
        public int JudgeMetabo()
        {
            float lbaseFukui = 0;
            float lbaseFukuiMY = 0;

            int bmiFukuiJudge = 0;

            // ウエスト周囲径
            if (_vfa > 0)
            {
                // A positive _vfa decides the flag alone and the waist values are ignored: 120
                // sets it, 80 leaves it 0.
                if (_vfa >= 100)
                {
                    // 内臓脂肪面積に該当する場合
                    bmiFukuiJudge = 1;
                }
                else
                {
                    // 内臓脂肪面積に該当しない場合
                    bmiFukuiJudge = 0;
                }
            }
            else
            {
                // 腹囲計測していた場合、3つの計測値がもしかしたら送られてくることがある
                if (_fukui_3 > 0)
                {
                    // The last positive value wins, so _fukui_1 takes priority over _fukui_2, and
                    // _fukui_2 over _fukui_3. Example: 0, 88, 92 gives 88.
                    lbaseFukui = _fukui_3;
                }
                if (_fukui_2 > 0)
                {
                    lbaseFukui = _fukui_2;
                }
                if (_fukui_1 > 0)
                {
                    lbaseFukui = _fukui_1;
                }
                if (lbaseFukui > 0)
                {
                    // These two tests are overridden by the sex limit below. Example: 87 sets the
                    // flag for sex "1" (limit 85) but not for "2" (limit 90), and an unknown sex
                    // returns 4 even for 95.
                    if (lbaseFukui < 85)
                    {
                        bmiFukuiJudge = 0;
                    }
                    if (lbaseFukui >= 90)
                    {
                        bmiFukuiJudge = 1;
                    }

                    if (_sex == "1")
                    {
                        // 男性
                        lbaseFukuiMY = 85;
                    }
                    else if (_sex == "2")
                    {
                        // 女性
                        lbaseFukuiMY = 90;
                    }
                    else
                    {
                        return 4;
                    }

                    if (lbaseFukui >= lbaseFukuiMY)
                    {
                        bmiFukuiJudge = 1;
                    }
                }
                else
                {
                    // There is no positive _vfa and no positive waist value, so there is nothing
                    // to judge.
                    return 4;
                }
            }

            // The last positive value wins here too: _otherSbp overrides _sbp_1, which overrides
            // _sbp_2, and the diastolic values follow the same order.
            int sbp = 0;
            int dbp = 0;
            int bpAisHit = 0;
            //血圧のクライテリア判定
            if (_sbp_2 > 0)
            {
                sbp = _sbp_2;
            }
            if (_sbp_1 > 0)
            {
                sbp = _sbp_1;
            }
            if (_otherSbp > 0)
            {
                sbp = _otherSbp;
            }
            if (_dbp_2 > 0)
            {
                dbp = _dbp_2;
            }
            if (_dbp_1 > 0)
            {
                dbp = _dbp_1;
            }
            if (_otherDbp > 0)
            {
                dbp = _otherDbp;
            }

            int aisHit = 0;		//highlow表示なし仕様に基づく処理
            //脂質のクライテリア判定
            if ((aisHit == 0) && (_tg >= 150))
            {
                aisHit = 1;
            }
            if ((aisHit == 0) && (_hdl > 0) && (_hdl < 40))
            {
                aisHit = 1;
            }
            if ((aisHit == 0) && (_chDrug == "1"))
            {
                aisHit = 1;
            }

            // When the lipid criterion is unmet, this flag records that the result rests on a
            // missing value. Example: tg 120, HDL 0 and _chDrug "2" set the flag.
            bool bFgAisHit = false;
            if (aisHit == 0)
            {
                if ((_tg == 0) || _hdl == 0 || (_chDrug == ""))
                {
                    bFgAisHit = true;
                }
            }

            //血圧のクライテリア判定
            if ((bpAisHit == 0) && (sbp >= 130))
            {
                bpAisHit = 1;
            }
            if ((bpAisHit == 0) && (dbp >= 85))
            {
                bpAisHit = 1;
            }
            if ((bpAisHit == 0) && (_bpDrug == "1"))
            {
                bpAisHit = 1;
            }

            // The blood pressure criterion is unmet, and either pressure is zero or the drug
            // answer is empty.
            bool bFgBpAisHit = false;
            if (bpAisHit == 0)
            {
                if ((sbp == 0) || (dbp == 0) || (_bpDrug == ""))
                {
                    bFgBpAisHit = true;
                }
            }

            //血糖のクライテリア判定
            int bsAisHit = 0;
            //空腹時血糖を優先して調査し、あればHBA1cを無視する
            if (_fbs > 0)
            {
                // Fasting glucose takes precedence. Example: _fbs 105 with HbA1c 6.0 leaves the
                // criterion unmet, although HbA1c alone would meet it.
                if ((bsAisHit == 0) && (_fbs >= 110))
                {
                    bsAisHit = 1;
                }
            }
            else
            {
                //HBA1c
                if ((bsAisHit == 0) && (_hba1c >= 5.5))
                {
                    bsAisHit = 1;
                }
            }

            if ((bsAisHit == 0) && (_bsDrug == "1"))
            {
                bsAisHit = 1;
            }

            bool bFgBsAisHit = false;
            if (bsAisHit == 0)
            {
                // Counted as missing only when both glucose values are zero or the drug answer is
                // empty.
                if (((_fbs == 0) && (_hba1c == 0)) || (_bsDrug == ""))
                {
                    bFgBsAisHit = true;
                }
            }

            // 該当項目数
            int ha = aisHit + bpAisHit + bsAisHit;

            // Without the flag the result is 1 whatever the count; because this check comes before
            // the missing-data test, missing lab values still give 1.
            if (bmiFukuiJudge == 0)
            {
                return 1;
            }

            // With fewer than two criteria met, a missing value could raise the count, so any
            // missing-data flag gives 4; at two or more the result cannot change.
            if (ha < 2)
            {
                if (bFgAisHit || bFgBpAisHit || bFgBsAisHit)
                {
                    return 4;
                }
            }

            // Example: with the flag set, tg 160 and sbp 135 give a count of 2 and result 3. A
            // count of 1 with all data present gives 2, and a count of 0 gives 1.
            if (ha == 1)
            {
                return 2;
            }
            else if (ha >= 2)
            {
                return 3;
            }

            // 標準
            return 1;
        }

        //健康指導対象者か否かを判定する（判定不能時は4を返す）
        public int JudgeHgClass()
        {
            // Differs from JudgeMetabo in three ways: lower glucose limits, a BMI-based flag value
            // of 2, and results that depend on age and smoking; 4 again means not enough data.
            float lbaseFukui = 0;
            float lbaseFukuiMY = 0;

            int bmiFukuiJudge = 0;

            //ウエスト周囲径
            if (_vfa > 0)
            {
                if (_vfa >= 100)
                {
                    //内臓脂肪面積に該当する場合
                    bmiFukuiJudge = 1;
                }
                else
                {
                    //内臓脂肪面積に該当しない場合
                    bmiFukuiJudge = 0;
                }
            }
            else
            {
                if (_fukui_3 > 0)
                {
                    lbaseFukui = _fukui_3;
                }
                if (_fukui_2 > 0)
                {
                    lbaseFukui = _fukui_2;
                }
                if (_fukui_1 > 0)
                {
                    lbaseFukui = _fukui_1;
                }
                if (lbaseFukui > 0)
                {
                    if (lbaseFukui < 85)
                    {
                        bmiFukuiJudge = 0;
                    }
                    if (lbaseFukui >= 90)
                    {
                        bmiFukuiJudge = 1;
                    }
                    if (_sex == "1")
                    {
                        lbaseFukuiMY = 85;
                    }
                    else if (_sex == "2")
                    {
                        lbaseFukuiMY = 90;
                    }
                    else
                    {
                        return 4;
                    }
                    if (lbaseFukui >= lbaseFukuiMY)
                    {
                        bmiFukuiJudge = 1;
                    }
                }
                else
                {
                    return 4;
                }
            }

            // BMI is consulted only when the visceral fat or waist test fails. BMI 25 or more sets
            // flag 2, and a zero BMI returns 4, so a normal waist with no BMI cannot be judged.
            if (bmiFukuiJudge == 0)
            {
                if (_bmi > 0)
                {
                    if (_bmi >= 25)
                    {
                        bmiFukuiJudge = 2;
                    }
                }
                else
                {
                    return 4;
                }
            }


            int sbp = 0;
            int dbp = 0;
            int bpAisHit = 0;
            //血圧のクライテリア判定
            if (_sbp_2 > 0)
            {
                sbp = _sbp_2;
            }
            if (_sbp_1 > 0)
            {
                sbp = _sbp_1;
            }
            if (_otherSbp > 0)
            {
                sbp = _otherSbp;
            }
            if (_dbp_2 > 0)
            {
                dbp = _dbp_2;
            }
            if (_dbp_1 > 0)
            {
                dbp = _dbp_1;
            }
            if (_otherDbp > 0)
            {
                dbp = _otherDbp;
            }

            int aisHit = 0;		//highlow表示なし仕様に基づく処理
            //脂質のクライテリア判定
            if ((aisHit == 0) && (_tg >= 150))
            {
                aisHit = 1;
            }
            if ((aisHit == 0) && (_hdl > 0) && (_hdl < 40))
            {
                aisHit = 1;
            }
            if ((aisHit == 0) && (_chDrug == "1"))
            {
                aisHit = 1;
            }

            bool bFgAisHit = false;
            if (aisHit == 0)
            {
                if ((_tg == 0) || (_hdl == 0) || (_chDrug == ""))
                {
                    bFgAisHit = true;
                }
            }

            //血圧のクライテリア判定
            if ((bpAisHit == 0) && (sbp >= 130))
            {
                bpAisHit = 1;
            }
            if ((bpAisHit == 0) && (dbp >= 85))
            {
                bpAisHit = 1;
            }
            if ((bpAisHit == 0) && (_bpDrug == "1"))
            {
                bpAisHit = 1;
            }

            bool bFgBpAisHit = false;
            if (bpAisHit == 0)
            {
                if ((sbp == 0) || (dbp == 0) || (_bpDrug == ""))
                {
                    bFgBpAisHit = true;
                }
            }


            int bsAisHit = 0;
            //血糖のクライテリア判定
            //空腹時血糖を優先して調査し、あればHBA1cを無視する
            if (_fbs > 0)
            {
                // The limits are lower than in JudgeMetabo: fasting 105 meets this criterion but
                // not the 110 limit there, and HbA1c 5.3 meets 5.2 but not 5.5.
                if ((bsAisHit == 0) && (_fbs >= 100))
                {
                    bsAisHit = 1;
                }
            }
            else
            {
                //HBA1c
                if ((bsAisHit == 0) && (_hba1c >= 5.2))
                {
                    bsAisHit = 1;
                }
            }
            if ((bsAisHit == 0) && (_bsDrug == "1"))
            {
                bsAisHit = 1;
            }

            bool bFgBsAisHit = false;
            if (bsAisHit == 0)
            {
                if (((_fbs == 0) && (_hba1c == 0)) || (_bsDrug == ""))
                {
                    bFgBsAisHit = true;
                }
            }


            // 喫煙者か否か
            int smOk = 0;
            // Only "1" counts as smoking. An empty answer sets bFgSmOk; any other value is an
            // answered non-smoker.
            if (_smoking == "1")
            {
                smOk = 1;
            }

            // 未回答の場合
            bool bFgSmOk = false;
            if (_smoking == "")
            {
                bFgSmOk = true;
            }

            int ha = aisHit + bpAisHit + bsAisHit;

            // Flag 0 means neither the waist nor the BMI test was met, giving 3 regardless of
            // counts or missing data.
            if (bmiFukuiJudge == 0)
            {
                return 3;
            }
            else if (bmiFukuiJudge == 1)
            {
                if (ha < 2)
                {
                    if (bFgAisHit || bFgBpAisHit || bFgBsAisHit)
                    {
                        return 4;
                    }
                }

                // Two or more criteria with flag 1: age 40 to 64 gives 1, age 65 to 74 gives 2,
                // and any other age, including 0, gives 3.
                if (ha >= 2)
                {
                    // rd不要：特定保健指導としたらおおんなじことを返せばいいのだ
                    if ((40 <= _age) && (64 >= _age))
                    {
                        return 1;
                    }
                    else if ((65 <= _age) && (74 >= _age))
                    {
                        return 2;
                    }
                    else
                    {
                        return 3;
                    }
                }
                else if (ha == 1)
                {
                    // One criterion: a smoker is graded by age as for two criteria, an answered
                    // non-smoker gets 2 at any age, and an unanswered smoking question gives 4.
                    if (smOk == 1)
                    {
                        if ((40 <= _age) && (64 >= _age))
                        {
                            return 1;
                        }
                        else if ((65 <= _age) && (74 >= _age))
                        {
                            return 2;
                        }
                        else
                        {
                            return 3;
                        }
                    }
                    if (smOk == 0 && !bFgSmOk)
                    {
                        return 2;
                    }
                    else
                    {
                        return 4;
                    }
                }
                else if (ha == 0)
                {
                    // Reached only with all data present, since a count of 0 with any missing flag
                    // already returned 4.
                    return 3;
                }
            }
            else if (bmiFukuiJudge == 2)
            {
                // With the BMI flag all three criteria are needed for grading by age. Example: a
                // count of 3 at age 70 gives 2.
                if (ha >= 3)
                {
                    if ((40 <= _age) && (64 >= _age))
                    {
                        return 1;
                    }
                    else if ((65 <= _age) && (74 >= _age))
                    {
                        return 2;
                    }
                    else
                    {
                        return 3;
                    }
                }

                if (ha <= 2)
                {
                    // Any missing-data flag returns 4 here, so the count-2 branches below are
                    // reached only with complete lab, pressure and drug data.
                    if (bFgAisHit || bFgBpAisHit || bFgBsAisHit)
                    {
                        return 4;
                    }
                }
                if (ha == 2)
                {
                    // A smoker with a count of 2 is graded by age, and age 0 gives 4; an answered
                    // non-smoker falls through to 2, and an unanswered smoking question gives 4.
                    if (smOk == 1)
                    {
                        if (_age == 0)
                        {
                            return 4;
                        }
                        else if ((40 <= _age) && (64 >= _age))
                        {
                            return 1;
                        }
                        else if ((65 <= _age) && (74 >= _age))
                        {
                            return 2;
                        }
                        else
                        {
                            return 3;
                        }
                    }
                    if (smOk == 0 && !bFgSmOk)
                    {
                        if ((bFgAisHit || bFgBpAisHit || bFgBsAisHit) && (_age == 0))
                        {
                            return 4;
                        }
                        else if ((bFgAisHit || bFgBpAisHit || bFgBsAisHit) && ((40 <= _age)) && (64 >= _age))
                        {
                            return 4;
                        }

                        return 2;
                    }
                    else
                    {
                        return 4;
                    }
                }
                else if (ha == 1)
                {
                    // With the BMI flag and complete data, a count of 1 gives 2 and a count of 0
                    // gives 3.
                    return 2;
                }
                else if (ha == 0)
                {
                    return 3;
                }
            }
            return 3;
        }
    }
}
