using System;
using System.Threading;

using System.Windows.Forms;
using System.ServiceProcess;
using System.Timers;

namespace WelveVik.ServiceOps
{
    public class ServiceOperations
    {
        bool m_serviceRunning = false;

        bool m_startServiceRequest = false;
        bool m_stopServiceRequest = false;

        int CHECK_REQUEST_TIMER_TICK_MILLISECS = 1000;

        System.Timers.Timer m_requestTimer;

        string m_serviceName;

		public ServiceOperations(string serviceName)
		{
			m_serviceName = serviceName;
		}

		public void start()
		{
			// Requests are flags polled once a second on the timer's thread. The console's setters
			// return at once, and the service calls never block them.
			m_requestTimer = new System.Timers.Timer();
			m_requestTimer.Elapsed += new System.Timers.ElapsedEventHandler(requestTimerTick);
			m_requestTimer.Interval= CHECK_REQUEST_TIMER_TICK_MILLISECS;
			m_requestTimer.Start();	
		}

		void requestTimerTick(object sender,EventArgs e)
		{
			checkIfRequestMade();
		}

		public bool ServiceRunning
		{
			set
			{
                m_serviceRunning = value;
			} 
			get
			{
				return m_serviceRunning;
			}
		}

		public bool StartServiceRequest
		{
			set
			{
				m_startServiceRequest = value;
			}
			get
			{
				return m_startServiceRequest;
			}
		}

		public bool StopServiceRequest
		{
			set
			{
				m_stopServiceRequest = value;
			}
			get
			{
				return m_stopServiceRequest;
			}
		}

		void checkIfRequestMade()
		{
			// Each flag is cleared before acting, so a failed request is not retried every tick.
			// Start is checked first, so if both flags are set in one tick the service is started
			// and then stopped. Ticks run one at a time, so a stop asked for while a start waits
			// is acted on once the start is done.
			lock (this)
			{
				if ( m_startServiceRequest == true )
				{
					m_startServiceRequest = false;
					startService ();
				}

				if ( m_stopServiceRequest == true )
				{
					m_stopServiceRequest = false;
					stopService();
				}
			}
		}

		void startService()
		{
			try 
			{
				ServiceController _service = new ServiceController(m_serviceName);

				TimeSpan _timeout = TimeSpan.FromSeconds(20);

				// Only a stopped service is started, with a wait of up to 20 seconds. A pending or
				// running state leaves ServiceRunning unchanged. A timeout or any other failure
				// marks the service as not running.
				if (_service.Status == ServiceControllerStatus.Stopped)
				{
					_service.Start();
					
					// wait for the status with the specified timeout
					_service.WaitForStatus(ServiceControllerStatus.Running, _timeout);
						
					m_serviceRunning = true;
				}

			}
			catch(Exception)
			{
				m_serviceRunning = false;
			}
		}

		void stopService()
		{
			try 
			{
				ServiceController _service = new ServiceController(m_serviceName);

				TimeSpan _timeout = TimeSpan.FromSeconds(10);

				// Only a running service is stopped, with a wait of up to 10 seconds. Failures are
				// ignored and leave ServiceRunning as it was.
				if ( _service.Status == ServiceControllerStatus.Running)
				{
					_service.Stop();
					
					// wait for the status with the specified timeout
					_service.WaitForStatus(ServiceControllerStatus.Stopped, _timeout);
						
					m_serviceRunning = false;
				}

			} catch(Exception) {}
		}

    }
}
