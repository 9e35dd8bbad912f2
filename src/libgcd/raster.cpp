// The raster classes of libgcd: every computing constructor reads band 1 of its inputs and writes
// one Float32 band on the grid of the first input.
#include "libgcd.h"

#include <cmath>
#include <fstream>
#include <functional>
#include <limits>
#include <gdal_priv.h>

namespace
{
    // A band as floats; NaN marks a cell without data.
    struct Grid
    {
        std::string file;
        int cols, rows;
        double gt[6];
        std::string projection;
        std::vector<float> v;
    };

    const float NO_VALUE = std::numeric_limits<float>::quiet_NaN();

    Grid readGrid(const char* file)
    {
        GDALAllRegister();
        CPLPushErrorHandler(CPLQuietErrorHandler);
        GDALDataset* ds = (GDALDataset*)GDALOpen(file, GA_ReadOnly);
        CPLPopErrorHandler();
        if (!ds)
            throw GCDException(std::string("Unable to open the raster ") + file);
        Grid g;
        g.file = file;
        g.cols = ds->GetRasterXSize();
        g.rows = ds->GetRasterYSize();
        ds->GetGeoTransform(g.gt);
        g.projection = ds->GetProjectionRef();
        GDALRasterBand* band = ds->GetRasterBand(1);
        g.v.resize((size_t)g.cols * g.rows);
        CPLErr err = band->RasterIO(GF_Read, 0, 0, g.cols, g.rows, &g.v[0], g.cols, g.rows, GDT_Float32, 0, 0);
        int hasNoData = 0;
        double noData = band->GetNoDataValue(&hasNoData);
        GDALClose(ds);
        if (err != CE_None)
            throw GCDException(std::string("Unable to read the raster ") + file);
        if (hasNoData)
            for (size_t i = 0; i < g.v.size(); i++)
                if (g.v[i] == (float)noData)
                    g.v[i] = NO_VALUE;
        return g;
    }

    void sameSize(const Grid& a, const Grid& b)
    {
        if (a.cols != b.cols || a.rows != b.rows)
            throw GCDException("The rasters " + a.file + " and " + b.file + " differ in columns or rows");
    }

    void writeGrid(const std::string& file, const char* driver, float noData, const Grid& like, std::vector<float> v)
    {
        GDALAllRegister();
        GDALDriver* drv = GetGDALDriverManager()->GetDriverByName(driver);
        if (!drv)
            throw GCDException(std::string("Unknown raster driver ") + driver);
        for (size_t i = 0; i < v.size(); i++)
            if (std::isnan(v[i]))
                v[i] = noData;
        bool create = drv->GetMetadataItem(GDAL_DCAP_CREATE) != NULL;
        GDALDriver* target = create ? drv : GetGDALDriverManager()->GetDriverByName("MEM");
        GDALDataset* ds = target->Create(create ? file.c_str() : "", like.cols, like.rows, 1, GDT_Float32, NULL);
        if (!ds)
            throw GCDException("Unable to create the raster " + file);
        ds->SetGeoTransform(const_cast<double*>(like.gt));
        ds->SetProjection(like.projection.c_str());
        GDALRasterBand* band = ds->GetRasterBand(1);
        band->SetNoDataValue(noData);
        CPLErr err = band->RasterIO(GF_Write, 0, 0, like.cols, like.rows, &v[0], like.cols, like.rows, GDT_Float32, 0, 0);
        if (!create)
        {
            CPLPushErrorHandler(CPLQuietErrorHandler);
            GDALDataset* copy = drv->CreateCopy(file.c_str(), ds, FALSE, NULL, NULL, NULL);
            CPLPopErrorHandler();
            if (!copy)
                err = CE_Failure;
            else
                GDALClose(copy);
        }
        GDALClose(ds);
        if (err != CE_None)
            throw GCDException("Unable to write the raster " + file);
    }

    // Applies f to the cells of the inputs, all of the first one's size; a cell without data in
    // any input gives no data.
    void cellwise(const std::string& out, const char* driver, float noData, const std::vector<const char*>& files,
                  std::function<float(const std::vector<float>&)> f)
    {
        std::vector<Grid> grids;
        for (size_t i = 0; i < files.size(); i++)
        {
            grids.push_back(readGrid(files[i]));
            sameSize(grids[0], grids[i]);
        }
        std::vector<float> result(grids[0].v.size()), cell(grids.size());
        for (size_t c = 0; c < result.size(); c++)
        {
            bool data = true;
            for (size_t i = 0; i < grids.size(); i++)
            {
                cell[i] = grids[i].v[c];
                data = data && !std::isnan(cell[i]);
            }
            result[c] = data ? f(cell) : NO_VALUE;
        }
        writeGrid(out, driver, noData, grids[0], result);
    }

    // The two-sided standard normal value of a confidence: 0.95 gives 1.96.
    double zValue(double confidence)
    {
        double lo = 0, hi = 40;
        for (int i = 0; i < 100; i++)
        {
            double mid = (lo + hi) / 2;
            if (std::erf(mid / std::sqrt(2.0)) < confidence)
                lo = mid;
            else
                hi = mid;
        }
        return (lo + hi) / 2;
    }

    float threshold(float dod, double oldError, double newError, double z)
    {
        return std::fabs(dod) >= z * std::sqrt(oldError * oldError + newError * newError) ? dod : NO_VALUE;
    }

    float prior(float dod, double oldError, double newError)
    {
        return (float)std::erf(std::fabs(dod) / (std::sqrt(2.0) * std::sqrt(oldError * oldError + newError * newError)));
    }
}

GCDException::GCDException(std::string msg) : m_msg(msg) {}
const char* GCDException::what() const { return m_msg.c_str(); }

BaseGCDClass::BaseGCDClass(const char* filename) : m_filename(filename) {}
BaseGCDClass::~BaseGCDClass() {}

DoDClass::DoDClass(const char* dodFilename) : BaseGCDClass(dodFilename) {}
DoDClass::DoDClass(const DoDClass& src) : BaseGCDClass(src) {}
DoDClass::DoDClass(const char* dodFilename, const char* driver, float noData, const char* oldDemFilename, const char* newDemFilename)
    : BaseGCDClass(dodFilename)
{
    cellwise(m_filename, driver, noData, {oldDemFilename, newDemFilename},
             [](const std::vector<float>& c) { return c[1] - c[0]; });
}

bool DoDClass::writeCSV(const char* filename, HistogramsClass* thresholdHistograms, HistogramsClass* ciHistograms, HistogramsClass* postCiHistograms, bool fis)
{
    Grid dod = readGrid(m_filename.c_str());
    double cellArea = std::fabs(dod.gt[1] * dod.gt[5]);
    long erosionCells = 0, depositionCells = 0;
    double erosionVolume = 0, depositionVolume = 0;
    for (size_t i = 0; i < dod.v.size(); i++)
    {
        if (dod.v[i] < 0)
        {
            erosionCells++;
            erosionVolume -= dod.v[i] * cellArea;
        }
        else if (dod.v[i] > 0)
        {
            depositionCells++;
            depositionVolume += dod.v[i] * cellArea;
        }
    }
    std::ofstream csv(filename);
    if (!csv)
        return false;
    csv.precision(10);
    csv << "Type,Cells,Area,Volume\n";
    csv << "Erosion," << erosionCells << "," << erosionCells * cellArea << "," << erosionVolume << "\n";
    csv << "Deposition," << depositionCells << "," << depositionCells * cellArea << "," << depositionVolume << "\n";
    csv << "Net,,," << depositionVolume - erosionVolume << "\n";
    HistogramsClass* histograms[] = {thresholdHistograms, ciHistograms, postCiHistograms};
    for (int h = 0; h < 3; h++)
        if (histograms[h])
            for (std::map<double, double>::iterator it = histograms[h]->bins.begin(); it != histograms[h]->bins.end(); ++it)
                csv << histograms[h]->name << "," << it->first << "," << it->second << "\n";
    return (bool)csv;
}

CIThresholdUniformClass::CIThresholdUniformClass(const char* thresholdFilename) : BaseGCDClass(thresholdFilename) {}
CIThresholdUniformClass::CIThresholdUniformClass(const CIThresholdUniformClass& src) : BaseGCDClass(src) {}
CIThresholdUniformClass::CIThresholdUniformClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, float oldError, float newError, float confidence)
    : BaseGCDClass(thresholdFilename)
{
    double z = zValue(confidence);
    cellwise(m_filename, driver, noData, {dodFilename},
             [=](const std::vector<float>& c) { return threshold(c[0], oldError, newError, z); });
}

CIThresholdVariableClass::CIThresholdVariableClass(const char* thresholdFilename) : BaseGCDClass(thresholdFilename) {}
CIThresholdVariableClass::CIThresholdVariableClass(const CIThresholdVariableClass& src) : BaseGCDClass(src) {}
CIThresholdVariableClass::CIThresholdVariableClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, const char* oldErrorFilename, const char* newErrorFilename, float confidence)
    : BaseGCDClass(thresholdFilename)
{
    double z = zValue(confidence);
    cellwise(m_filename, driver, noData, {dodFilename, oldErrorFilename, newErrorFilename},
             [=](const std::vector<float>& c) { return threshold(c[0], c[1], c[2], z); });
}

CIThresholdProbabilityClass::CIThresholdProbabilityClass(const char* thresholdFilename) : BaseGCDClass(thresholdFilename) {}
CIThresholdProbabilityClass::CIThresholdProbabilityClass(const CIThresholdProbabilityClass& src) : BaseGCDClass(src) {}
CIThresholdProbabilityClass::CIThresholdProbabilityClass(const char* thresholdFilename, const char* driver, float noData, const char* dodFilename, const char* probFilename, float confidence)
    : BaseGCDClass(thresholdFilename)
{
    cellwise(m_filename, driver, noData, {dodFilename, probFilename},
             [=](const std::vector<float>& c) { return c[1] >= confidence ? c[0] : NO_VALUE; });
}

PriorUniformClass::PriorUniformClass(const char* priorFilename) : BaseGCDClass(priorFilename) {}
PriorUniformClass::PriorUniformClass(const PriorUniformClass& src) : BaseGCDClass(src) {}
PriorUniformClass::PriorUniformClass(const char* priorFilename, const char* driver, float noData, const char* dodFilename, float oldError, float newError)
    : BaseGCDClass(priorFilename)
{
    cellwise(m_filename, driver, noData, {dodFilename},
             [=](const std::vector<float>& c) { return prior(c[0], oldError, newError); });
}

PriorVariableClass::PriorVariableClass(const char* priorFilename) : BaseGCDClass(priorFilename) {}
PriorVariableClass::PriorVariableClass(const PriorVariableClass& src) : BaseGCDClass(src) {}
PriorVariableClass::PriorVariableClass(const char* priorFilename, const char* driver, float noData, const char* dodFilename, const char* oldErrorFilename, const char* newErrorFilename)
    : BaseGCDClass(priorFilename)
{
    cellwise(m_filename, driver, noData, {dodFilename, oldErrorFilename, newErrorFilename},
             [](const std::vector<float>& c) { return prior(c[0], c[1], c[2]); });
}

FISClass::FISClass(const char* fisFilename) : BaseGCDClass(fisFilename) {}
FISClass::FISClass(const FISClass& src) : BaseGCDClass(src) {}
FISClass::FISClass(const char* fisFilename, const char* driver, float noData, const char* dodFilename, FISRuleSet& rules, DataSourceListClass& inputs)
    : BaseGCDClass(fisFilename)
{
    if (inputs.files.size() != rules.inputs.size())
        throw GCDException("The FIS needs one input raster for each of its inputs");
    std::vector<const char*> files(1, dodFilename);
    for (size_t i = 0; i < inputs.files.size(); i++)
        files.push_back(inputs.files[i].c_str());
    cellwise(m_filename, driver, noData, files, [&](const std::vector<float>& c) {
        double result;
        return rules.calculate(std::vector<double>(c.begin() + 1, c.end()), result) ? (float)result : NO_VALUE;
    });
}

GCDWindowClass::GCDWindowClass(const char* erosionFilename, const char* depositionFilename, const char* driver, float noData, const char* dodFilename, int xWindowSize, int yWindowSize)
{
    Grid dod = readGrid(dodFilename);
    std::vector<float> erosion(dod.v.size(), NO_VALUE), deposition(dod.v.size(), NO_VALUE);
    for (int r = 0; r < dod.rows; r++)
        for (int c = 0; c < dod.cols; c++)
        {
            if (std::isnan(dod.v[(size_t)r * dod.cols + c]))
                continue;
            int cells = 0, eroding = 0, depositing = 0;
            for (int wr = std::max(0, r - yWindowSize / 2); wr <= std::min(dod.rows - 1, r + yWindowSize / 2); wr++)
                for (int wc = std::max(0, c - xWindowSize / 2); wc <= std::min(dod.cols - 1, c + xWindowSize / 2); wc++)
                {
                    float v = dod.v[(size_t)wr * dod.cols + wc];
                    if (std::isnan(v))
                        continue;
                    cells++;
                    eroding += v < 0;
                    depositing += v > 0;
                }
            erosion[(size_t)r * dod.cols + c] = 100.0f * eroding / cells;
            deposition[(size_t)r * dod.cols + c] = 100.0f * depositing / cells;
        }
    writeGrid(erosionFilename, driver, noData, dod, erosion);
    writeGrid(depositionFilename, driver, noData, dod, deposition);
}
