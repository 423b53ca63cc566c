namespace TSUBOSSIE_NETstandard.SPORTS
{
    public static class METSCALC
    {
        /// <summary>
        /// METs × hours, the "ex" (METs·hours) of an exercise.
        /// </summary>
        public static double metsTOex(double mets, double hours)
        {
            return mets * hours;
        }

        /// <summary>
        /// kcal burned: min is METs × hours × kg, max is 1.05 times that (the two usual
        /// estimates); e.g. 7.0 METs, 0.5 h, 60 kg gives 210～220.5.
        /// </summary>
        public static minmaxdbl metsTOkcal(double mets, double hours, double weightkg)
        {
            minmaxdbl kcal = new minmaxdbl();
            kcal.min = mets * hours * weightkg;
            kcal.max = 1.05 * mets * hours * weightkg;
            return kcal;
        }
    }
}
