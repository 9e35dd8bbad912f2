// libgcd: the native raster library of Geomorphic Change Detection (rasters through GDAL).
#ifndef LIBGCD_H
#define LIBGCD_H

#include <map>
#include <string>
#include <vector>

#define GCD_NODATA -9999
#define GCD_DEFAULT_DRIVER "GTiff"

class GCDException
{
public:
    GCDException(std::string msg);
    const char* what() const;
private:
    std::string m_msg;
};

// Rows that writeCSV adds after the budget: one "name,bin,value" row per bin.
class HistogramsClass
{
public:
    std::string name;
    std::map<double, double> bins;
};

// The input rasters of a FIS, in the order of the rule set's inputs.
class DataSourceListClass
{
public:
    std::vector<std::string> files;
};

class FISMemberFunction
{
public:
    FISMemberFunction();
    FISMemberFunction(double x1, double x2, double x3, double yMax);
    FISMemberFunction(double x1, double x2, double x3, double x4, double yMax);
    FISMemberFunction(std::vector<double> x, std::vector<double> y);
    FISMemberFunction(std::map<double, double> coords);

    void clear();
    double fuzzify(double x);
    const char* getMsg();
    double getX(int v1, int v2, double y);
    void print();
    bool valid();

    static void FISImpMin(FISMemberFunction& inMf, FISMemberFunction& outMf, double n, double weight);
    static void FISImpProduct(FISMemberFunction& inMf, FISMemberFunction& outMf, double n, double weight);
    static void FISAggMax(FISMemberFunction& inMf, FISMemberFunction& outMf);
    static void FISAggProbor(FISMemberFunction& inMf, FISMemberFunction& outMf);
    static void FISAggSum(FISMemberFunction& inMf, FISMemberFunction& outMf);
    static double FISDefuzzCentroid(FISMemberFunction& mf);
    static double FISDefuzzBisect(FISMemberFunction& mf);
    static double FISDefuzzMidMax(FISMemberFunction& mf);
    static double FISDefuzzLargeMax(FISMemberFunction& mf);
    static double FISDefuzzSmallMax(FISMemberFunction& mf);

#ifndef SWIG
    std::vector<double> m_x, m_y;
#endif
private:
    std::string m_msg;
};

// Rules "if input 0 is mf a and input 1 is mf b ... then output is mf c" (AND by min), implied by
// min, aggregated by max and defuzzified by centroid.
class FISRuleSet
{
public:
    struct Rule { std::vector<int> mfs; int output; double weight; };
    std::vector<std::vector<FISMemberFunction> > inputs;
    std::vector<FISMemberFunction> outputs;
    std::vector<Rule> rules;
    // false when no rule fires
    bool calculate(const std::vector<double>& values, double& result);
};

bool FISIntersectLines(double ax1, double ay1, double ax2, double ay2, double bx1, double by1, double bx2, double by2, double* x, double* y);
double FISOpMax(double n1, double n2);
double FISOpMin(double n1, double n2);
double FISOpProbor(double n1, double n2);
double FISOpProduct(double n1, double n2);

// An output raster of one Float32 band.
class BaseGCDClass
{
public:
    BaseGCDClass(const char* filename);
    virtual ~BaseGCDClass();
protected:
    std::string m_filename;
};

class DoDClass : public BaseGCDClass
{
public:
    DoDClass(const char* dodFilename);
    DoDClass(const char* dodFilename, const char* driver, float noData, const char* oldDemFilename, const char* newDemFilename);
    DoDClass(const DoDClass& src);
    bool writeCSV(const char* filename, HistogramsClass* thresholdHistograms = 0, HistogramsClass* ciHistograms = 0, HistogramsClass* postCiHistograms = 0, bool fis = false);
};

class CIThresholdUniformClass : public BaseGCDClass
{
public:
    CIThresholdUniformClass(const char* thresholdFilename);
    CIThresholdUniformClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, float oldError, float newError, float confidence);
    CIThresholdUniformClass(const CIThresholdUniformClass& src);
};

class CIThresholdVariableClass : public BaseGCDClass
{
public:
    CIThresholdVariableClass(const char* thresholdFilename);
    CIThresholdVariableClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, const char* oldErrorFilename, const char* newErrorFilename, float confidence);
    CIThresholdVariableClass(const CIThresholdVariableClass& src);
};

class CIThresholdProbabilityClass : public BaseGCDClass
{
public:
    CIThresholdProbabilityClass(const char* thresholdFilename);
    CIThresholdProbabilityClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, const char* probFilename, float confidence);
    CIThresholdProbabilityClass(const CIThresholdProbabilityClass& src);
};

class PriorUniformClass : public BaseGCDClass
{
public:
    PriorUniformClass(const char* priorFilename);
    PriorUniformClass(const char* priorFilename, const char* driver, float noData, const char* dodFilename, float oldError, float newError);
    PriorUniformClass(const PriorUniformClass& src);
};

class PriorVariableClass : public BaseGCDClass
{
public:
    PriorVariableClass(const char* priorFilename);
    PriorVariableClass(const char* priorFilename, const char* driver, float noData, const char* dodFilename, const char* oldErrorFilename, const char* newErrorFilename);
    PriorVariableClass(const PriorVariableClass& src);
};

class FISClass : public BaseGCDClass
{
public:
    FISClass(const char* fisFilename);
    FISClass(const char* fisFilename, const char* driver, float noData, const char* dodFilename, FISRuleSet& rules, DataSourceListClass& inputs);
    FISClass(const FISClass& src);
};

class GCDWindowClass
{
public:
    GCDWindowClass(const char* erosionFilename, const char* depositionFilename, const char* driver, float noData, const char* dodFilename, int xWindowSize, int yWindowSize);
};

#endif
