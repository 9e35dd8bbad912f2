// Fuzzy inference in libgcd: piecewise-linear membership functions and the FIS operators.
#include "libgcd.h"

#include <algorithm>
#include <cmath>
#include <cstdio>

FISMemberFunction::FISMemberFunction() {}

FISMemberFunction::FISMemberFunction(double x1, double x2, double x3, double yMax)
    : m_x({x1, x2, x3}), m_y({0, yMax, 0}) {}

FISMemberFunction::FISMemberFunction(double x1, double x2, double x3, double x4, double yMax)
    : m_x({x1, x2, x3, x4}), m_y({0, yMax, yMax, 0}) {}

FISMemberFunction::FISMemberFunction(std::vector<double> x, std::vector<double> y) : m_x(x), m_y(y) {}

FISMemberFunction::FISMemberFunction(std::map<double, double> coords)
{
    for (std::map<double, double>::iterator it = coords.begin(); it != coords.end(); ++it)
    {
        m_x.push_back(it->first);
        m_y.push_back(it->second);
    }
}

void FISMemberFunction::clear()
{
    m_x.clear();
    m_y.clear();
}

double FISMemberFunction::fuzzify(double x)
{
    for (size_t i = 1; i < m_x.size(); i++)
        if (x >= m_x[i - 1] && x <= m_x[i])
            return m_x[i] == m_x[i - 1] ? std::max(m_y[i - 1], m_y[i])
                                       : m_y[i - 1] + (x - m_x[i - 1]) * (m_y[i] - m_y[i - 1]) / (m_x[i] - m_x[i - 1]);
    return (m_x.size() == 1 && x == m_x[0]) ? m_y[0] : 0;
}

const char* FISMemberFunction::getMsg()
{
    return m_msg.c_str();
}

// The x where the segment from point v1 to v2 reaches y.
double FISMemberFunction::getX(int v1, int v2, double y)
{
    if (m_y[v2] == m_y[v1])
        return m_x[v1];
    return m_x[v1] + (y - m_y[v1]) * (m_x[v2] - m_x[v1]) / (m_y[v2] - m_y[v1]);
}

void FISMemberFunction::print()
{
    for (size_t i = 0; i < m_x.size(); i++)
        printf("(%g, %g)\n", m_x[i], m_y[i]);
}

bool FISMemberFunction::valid()
{
    m_msg = "";
    if (m_x.size() != m_y.size())
        m_msg = "The x and y values differ in number.";
    else if (m_x.empty())
        m_msg = "The function has no points.";
    for (size_t i = 0; m_msg.empty() && i < m_x.size(); i++)
    {
        if (i > 0 && m_x[i] < m_x[i - 1])
            m_msg = "The x values are not in ascending order.";
        else if (m_y[i] < 0 || m_y[i] > 1)
            m_msg = "The y values must lie between 0 and 1.";
    }
    return m_msg.empty();
}

void FISMemberFunction::FISImpMin(FISMemberFunction& inMf, FISMemberFunction& outMf, double n, double weight)
{
    double level = n * weight;
    outMf.clear();
    for (size_t i = 0; i < inMf.m_x.size(); i++)
    {
        if (i > 0 && (inMf.m_y[i - 1] - level) * (inMf.m_y[i] - level) < 0)
        {
            outMf.m_x.push_back(inMf.getX(i - 1, i, level));
            outMf.m_y.push_back(level);
        }
        outMf.m_x.push_back(inMf.m_x[i]);
        outMf.m_y.push_back(std::min(inMf.m_y[i], level));
    }
}

void FISMemberFunction::FISImpProduct(FISMemberFunction& inMf, FISMemberFunction& outMf, double n, double weight)
{
    outMf.m_x = inMf.m_x;
    outMf.m_y.clear();
    for (size_t i = 0; i < inMf.m_y.size(); i++)
        outMf.m_y.push_back(inMf.m_y[i] * n * weight);
}

namespace
{
    // Combines in into out at the union of their breakpoints and crossings.
    void aggregate(FISMemberFunction& in, FISMemberFunction& out, double (*op)(double, double))
    {
        std::vector<double> xs(in.m_x);
        xs.insert(xs.end(), out.m_x.begin(), out.m_x.end());
        double x, y;
        for (size_t i = 1; i < in.m_x.size(); i++)
            for (size_t j = 1; j < out.m_x.size(); j++)
                if (FISIntersectLines(in.m_x[i - 1], in.m_y[i - 1], in.m_x[i], in.m_y[i],
                                      out.m_x[j - 1], out.m_y[j - 1], out.m_x[j], out.m_y[j], &x, &y))
                    xs.push_back(x);
        std::sort(xs.begin(), xs.end());
        xs.erase(std::unique(xs.begin(), xs.end()), xs.end());
        std::vector<double> ys;
        for (size_t i = 0; i < xs.size(); i++)
            ys.push_back(op(in.fuzzify(xs[i]), out.fuzzify(xs[i])));
        out.m_x = xs;
        out.m_y = ys;
    }

    double sum(double n1, double n2) { return n1 + n2; }

    // The area under the function from its first x to t.
    double areaTo(FISMemberFunction& mf, double t)
    {
        double area = 0;
        for (size_t i = 1; i < mf.m_x.size() && mf.m_x[i - 1] < t; i++)
        {
            double x2 = std::min(mf.m_x[i], t);
            area += (x2 - mf.m_x[i - 1]) * (mf.m_y[i - 1] + mf.fuzzify(x2)) / 2;
        }
        return area;
    }
}

void FISMemberFunction::FISAggMax(FISMemberFunction& inMf, FISMemberFunction& outMf)
{
    aggregate(inMf, outMf, FISOpMax);
}

void FISMemberFunction::FISAggProbor(FISMemberFunction& inMf, FISMemberFunction& outMf)
{
    aggregate(inMf, outMf, FISOpProbor);
}

void FISMemberFunction::FISAggSum(FISMemberFunction& inMf, FISMemberFunction& outMf)
{
    aggregate(inMf, outMf, sum);
}

double FISMemberFunction::FISDefuzzCentroid(FISMemberFunction& mf)
{
    double area = 0, moment = 0;
    for (size_t i = 1; i < mf.m_x.size(); i++)
    {
        double x1 = mf.m_x[i - 1], x2 = mf.m_x[i], y1 = mf.m_y[i - 1], y2 = mf.m_y[i];
        area += (x2 - x1) * (y1 + y2) / 2;
        moment += (x2 - x1) * (x1 * (2 * y1 + y2) + x2 * (y1 + 2 * y2)) / 6;
    }
    return moment / area;
}

double FISMemberFunction::FISDefuzzBisect(FISMemberFunction& mf)
{
    double half = areaTo(mf, mf.m_x.back()) / 2, lo = mf.m_x.front(), hi = mf.m_x.back();
    for (int i = 0; i < 100; i++)
    {
        double mid = (lo + hi) / 2;
        if (areaTo(mf, mid) < half)
            lo = mid;
        else
            hi = mid;
    }
    return (lo + hi) / 2;
}

double FISMemberFunction::FISDefuzzMidMax(FISMemberFunction& mf)
{
    return (FISDefuzzSmallMax(mf) + FISDefuzzLargeMax(mf)) / 2;
}

double FISMemberFunction::FISDefuzzLargeMax(FISMemberFunction& mf)
{
    double yMax = *std::max_element(mf.m_y.begin(), mf.m_y.end());
    for (size_t i = mf.m_y.size(); i-- > 0;)
        if (mf.m_y[i] == yMax)
            return mf.m_x[i];
    return 0;
}

double FISMemberFunction::FISDefuzzSmallMax(FISMemberFunction& mf)
{
    double yMax = *std::max_element(mf.m_y.begin(), mf.m_y.end());
    for (size_t i = 0; i < mf.m_y.size(); i++)
        if (mf.m_y[i] == yMax)
            return mf.m_x[i];
    return 0;
}

bool FISRuleSet::calculate(const std::vector<double>& values, double& result)
{
    FISMemberFunction aggregated, implied;
    for (size_t r = 0; r < rules.size(); r++)
    {
        double n = 1;
        for (size_t i = 0; i < rules[r].mfs.size(); i++)
            if (rules[r].mfs[i] >= 0)
                n = FISOpMin(n, inputs[i][rules[r].mfs[i]].fuzzify(values[i]));
        if (n <= 0)
            continue;
        FISMemberFunction::FISImpMin(outputs[rules[r].output], implied, n, rules[r].weight);
        FISMemberFunction::FISAggMax(implied, aggregated);
    }
    if (aggregated.m_y.empty() || *std::max_element(aggregated.m_y.begin(), aggregated.m_y.end()) <= 0)
        return false;
    result = FISMemberFunction::FISDefuzzCentroid(aggregated);
    return true;
}

bool FISIntersectLines(double ax1, double ay1, double ax2, double ay2, double bx1, double by1, double bx2, double by2, double* x, double* y)
{
    double denom = (ax2 - ax1) * (by2 - by1) - (ay2 - ay1) * (bx2 - bx1);
    if (denom == 0)
        return false;
    double t = ((bx1 - ax1) * (by2 - by1) - (by1 - ay1) * (bx2 - bx1)) / denom;
    double u = ((bx1 - ax1) * (ay2 - ay1) - (by1 - ay1) * (ax2 - ax1)) / denom;
    if (t < 0 || t > 1 || u < 0 || u > 1)
        return false;
    if (x)
        *x = ax1 + t * (ax2 - ax1);
    if (y)
        *y = ay1 + t * (ay2 - ay1);
    return true;
}

double FISOpMax(double n1, double n2) { return std::max(n1, n2); }
double FISOpMin(double n1, double n2) { return std::min(n1, n2); }
double FISOpProbor(double n1, double n2) { return n1 + n2 - n1 * n2; }
double FISOpProduct(double n1, double n2) { return n1 * n2; }
